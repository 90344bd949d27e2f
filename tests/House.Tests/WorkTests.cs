using UnityEngine;
using Xunit;

// The work menu's plates (Plate, PlateFon) laid, rotated and deleted by clicks; plates and walls moved by dragging.
public class WorkTests
{
    static void Press(string text) { Assert.True(Host.Press(text), "no button " + text); Host.Frames(2); }

    // A click that lasts a few frames, as a user's does.
    static void Click() { Host.Down(0); Host.Frames(2); Host.Up(0); Host.Frames(2); }

    // Holds the button on from past Camera1's delay (0.1 s), moves the mouse to the ground point to, releases.
    static void Drag(Vector3 from, Vector3 to)
    {
        RoofTests.Aim(from);
        Host.Down(0);
        Host.Frames(10);
        Assert.True(Camera1.fModMoveEnable);
        RoofTests.Aim(to);
        Host.Up(0);
        Assert.False(Camera1.fModMoveEnable);
    }

    // A level of the work menu (floor 1 unless given), Плита, Добавить: a plate laid at p on that storey's plane; returns its name.
    static string Lay(Vector3 p, string level = "1")
    {
        BlockTests.StartHouse();
        BlockTests.Edit();
        Press(level);
        Press("Плита");
        Press("Добавить");
        RoofTests.Aim(p);
        Click();
        return "Plate" + (Main.numPlate - 1);
    }

    [Fact]
    public void PlateIsLaidRotatedAndDeleted()
    {
        // level 3 sits on floors 1-3, 3 x 2.7 up
        string name = Lay(new Vector3(9.03f, 8.1f, 7.98f), "3");
        // the master's strips fill slots 1-12 (floors 0 and 1); the click takes slot 13
        Assert.Equal(("Plate13", 14), (name, Main.numPlate));
        GameObject plate = Host.Find(name);
        BlockTests.Near(new Vector3(9, 8.1f, 8), plate.transform.position);
        BlockTests.Near(new Vector3(10, 0.22f, 1), plate.transform.localScale);
        BlockTests.Near(new Vector3(9, 8.1f, 8), Main.aVecPlate[13]);
        BlockTests.Near(new Vector3(Main.houseLenght, Main.plateThickness, Main.plateWidth), Main.aVecPlateScale[13]);
        Assert.Equal((3, Main.layerFloor4), (Main.aPlateFloor[13], plate.layer));
        // Править, Поворот: a click turns it a quarter about Y
        Press("Править");
        Press("Поворот");
        RoofTests.Aim(new Vector3(9, 8.21f, 8));
        Assert.Equal(name, Camera1.nameBlock);
        Click();
        Assert.Equal(90f, plate.transform.eulerAngles.y, 1);
        BlockTests.Near(new Vector3(0, 90, 0), Main.aVecPlateRotate[13]);
        // Удалить: a click removes it
        Press("Удалить");
        RoofTests.Aim(new Vector3(9, 8.21f, 8));
        Assert.Equal(name, Camera1.nameBlock);
        Click();
        Assert.Null(Host.Find(name));
        Assert.Equal(Vector3.zero, Main.aVecPlateScale[13]);
    }

    [Fact]
    public void DeleteHeldAfterALayMovesNoOtherPlate()
    {
        Lay(new Vector3(9, 2.7f, 3));
        Press("Удалить");
        Vector3 kept = Host.Find("Plate9").transform.position;
        RoofTests.Aim(Host.Find("Plate10").transform.position + new Vector3(0, 0.11f, 0));
        Assert.Equal("Plate10", Camera1.nameBlock);
        Host.Down(0);
        Host.Frames(5);
        Host.Up(0);
        Host.Frames(2);
        Assert.Null(Host.Find("Plate10"));
        BlockTests.Near(kept, Host.Find("Plate9").transform.position);
    }

    [Fact]
    public void PlateAndWallAreMovedByDragging()
    {
        string name = Lay(new Vector3(9, 2.7f, 3));
        BlockTests.Near(new Vector3(9, 2.7f, 3), Host.Find(name).transform.position);
        Press("Править");
        Drag(new Vector3(9, 2.81f, 3), new Vector3(10.52f, 2.7f, 1.49f));
        BlockTests.Near(new Vector3(10.5f, 2.7f, 1.5f), Host.Find(name).transform.position);
        BlockTests.Near(new Vector3(10.5f, 2.7f, 1.5f), Main.aVecPlate[13]);
        // Стена: the front wall of floor 1, held away from its ends
        Press("Стена");
        Drag(new Vector3(4.5f, 1.35f, -0.19f), new Vector3(4, 0, -2));
        BlockTests.Near(new Vector3(4, 1.35f, -2), Main.aVecBlock[4]);
        BlockTests.Near(Main.aVecBlock[4], Host.Find("Block4").transform.position);
        // the master menu keeps both where they were put
        Press("Мастер");
        BlockTests.Near(new Vector3(10.5f, 2.7f, 1.5f), Host.Find(name).transform.position);
        BlockTests.Near(new Vector3(4, 1.35f, -2), Host.Find("Block4").transform.position);
        // a narrower house drops the master's sixth strip on floors 0 and 1: the count leaves it out
        Press("- Ширина");
        Press("Расчет");
        for (int i = 0; i < 300 && Main.fCalc; i++) Host.Frames(1);
        Assert.Equal(new[] { 5, 6 }, new[] { Calculate.aNPlate[0], Calculate.aNPlate[1] });
    }

    [Fact]
    public void DragReleasedWhereTheRayMeetsNothingEnds()
    {
        BlockTests.StartHouse();
        BlockTests.Edit();
        Press("Править");
        // released over the sky above the house
        Drag(new Vector3(4.5f, 1.35f, -0.19f), new Vector3(3, 8, 5));
    }
}
