/*
 * Fills three walls, two elements and one roof eave point into the shared static arrays, saves
 * them to a local file under a comma-decimal culture, then restarts the scene and loads the file
 * back to compare.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class LocalFileTests
{
    [Fact]
    public void LocalFileSavesAndLoadsBack()
    {
        Host.Start("Work");
        // десятичная запятая системы (Host.Start снова ставит инвариантную культуру)
        CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
        Main.num = 3;
        for (int i = 0; i < 3; i++)
        {
            Main.aBlockFloor[i] = i;
            Main.aVecBlock[i] = new Vector3(i, 1.5f, 2);
            Main.aVecBlockScale[i] = new Vector3(6, 2.7f, 0.375f);
            Main.aBlockType[i] = 20 + i;
        }
        Main.numElement = 3;
        Main.aElementFloor[1] = 1; Main.aElementType[1] = 100; Main.aVecElement[1] = new Vector3(1, 1.5f, 0); Main.aVecElementScale[1] = new Vector3(1.1f, 1.2f, 0.475f);
        Main.aElementFloor[2] = 1; Main.aElementType[2] = 200; Main.aVecElement[2] = new Vector3(3, 1, 0); Main.aVecElementScale[2] = new Vector3(0.9f, 2, 0.475f);
        Roof.numKrajPoint[1] = 1; Roof.vecKraj[1, 0] = new Vector3(-0.2f, 2.7f, -0.2f);
        SaveLoad.SaveData();
        // The eave point is written with dots even though the current culture uses commas.
        Assert.Contains("fRKrj\nP -0.2,2.7,-0.2", File.ReadAllText("data11.hbr"));
        Host.Start("Work");
        CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
        SaveLoad.LoadData();
        // Walls come back one slot up: saved slot i loads into i + 1, so num grows from 3 to 4 and
        // slot 2's (2, 1.5, 2) is found at slot 3, while elements keep their slots.
        Assert.Equal(4, Main.num);
        Assert.Equal(new[] { 20, 21, 22 }, new[] { Main.aBlockType[1], Main.aBlockType[2], Main.aBlockType[3] });
        Assert.Equal(new Vector3(2, 1.5f, 2), Main.aVecBlock[3]);
        Assert.Equal(3, Main.numElement);
        Assert.Equal(200, Main.aElementType[2]);
        Assert.Equal(new Vector3(3, 1, 0), Main.aVecElement[2]);
        Assert.Equal(new Vector3(0.9f, 2, 0.475f), Main.aVecElementScale[2]);
    }
}
