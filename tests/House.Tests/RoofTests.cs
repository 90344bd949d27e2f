using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The roof (Roof, RoofPoint) and the wall's end grip (Marker) on the main scene.
public class RoofTests
{
    // The server stand-in in-process on a free port; the house and its roof built, help closed.
    static void StartHouse()
    {
        ServerTests.SharedServer();
        Host.Start("wwww", "site.example");
        Until(() => Main.num > 0 && !Main.fCreateHouse && Roof.numKrajPoint[1] == 4);
        Main.fHelp = false;
    }

    static void Until(Func<bool> done) { for (int i = 0; i < 600 && !done(); i++) Host.Frames(1); Host.Frames(2); }

    static void Press(string text) { Assert.True(Host.Press(text), "no button " + text); Host.Frames(5); }

    static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.02f, expected + " != " + actual); }

    // Puts the mouse where the main (perspective) camera sees p and runs a frame.
    internal static void Aim(Vector3 p)
    {
        Camera cam = Camera.main;
        Vector3 d = Quaternion.Inverse(cam.transform.rotation) * (p - cam.transform.position);
        float pw = cam.rect.width * UnityEngine.Screen.width, ph = cam.rect.height * UnityEngine.Screen.height;
        float tan = (float)Math.Tan(cam.fieldOfView * Math.PI / 360);
        Host.Mouse(cam.rect.x * UnityEngine.Screen.width + (d.x / d.z / tan / (pw / ph) + 1) / 2 * pw,
                   cam.rect.y * UnityEngine.Screen.height + (d.y / d.z / tan + 1) / 2 * ph);
        Host.Frames(1);
    }

    [Fact]
    public void BuiltHouseGetsAGableRoofPricedByItsArea()
    {
        StartHouse();
        // eaves on top of floor 1 (2.7), out by roofDown 0.2 around 6 x 10; ridge 3 above the middle
        Near(new Vector3(-0.2f, 2.7f, -0.2f), Roof.vecKraj[1, 0]);
        Near(new Vector3(6.2f, 2.7f, 10.2f), Roof.vecKraj[1, 2]);
        Near(new Vector3(3, 5.7f, 10.2f), Roof.vecKonek[1, 1]);
        Assert.Equal(new[] { 3, 1, 1 }, new[] { Roof.aPointNearLess[0], Roof.aPointNearMore[0], Roof.aPointNearKonek[3] });
        Assert.Equal(new[] { Main.layerRoofBlock, Main.layerRoofBlock, Main.layerRoofFon },
                     new[] { Host.Find("Kraj3").layer, Host.Find("Konek0").layer, Host.Find("RoofFon").layer });
        // two slopes 10.4 long and sqrt(3.2² + 3²) wide; the gables are walls
        Assert.Equal(2 * 10.4f * Mathf.Sqrt(3.2f * 3.2f + 9), Roof.roofArea, 2);

        Press("Расчет");
        Until(() => !Main.fCalc);
        Assert.Contains("количество: " + Roof.roofArea + " м2", Calculate.Result.Substring(Calculate.Result.IndexOf("КРЫША")));
        Press("Закрыть расчет");

        // the master's length and roof height rebuild the roof; the old points go
        Press("+ Длина");
        Until(() => Roof.numKrajPoint[1] == 4);
        Near(new Vector3(6.2f, 2.7f, 11.2f), Roof.vecKraj[1, 2]);
        Press("КРЫША");
        Press("+ Высота");
        Until(() => Roof.numKrajPoint[1] == 4);
        Near(new Vector3(3, 6.2f, 11.2f), Roof.vecKonek[1, 1]);
        Assert.Equal(2 * 11.4f * Mathf.Sqrt(3.2f * 3.2f + 3.5f * 3.5f), Roof.roofArea, 2);
        Assert.Equal(6, Engine.Objects.Count(go => go.name.StartsWith("Kraj") || go.name.StartsWith("Konek")));
    }

    [Fact]
    public void DraggedRoofPointChangesTheArea()
    {
        StartHouse();
        Press("Редактировать");
        Press("Крыша");
        Press("Править");
        float area = Roof.roofArea;
        Aim(Roof.vecKraj[1, 2]);
        Assert.Equal("Kraj2", Camera1.nameBlock);
        Host.Down(0);
        Aim(new Vector3(7.2f, 2.7f, 11.2f));
        Assert.True(Roof.fMovePoint && Roof.fMoveKraj && !Roof.fMoveKonek);
        Host.Up(0);
        Assert.False(Roof.fMovePoint);
        Near(new Vector3(7.2f, 2.7f, 11.2f), Roof.vecKraj[1, 2]);
        Near(Roof.vecKraj[1, 2], Host.Find("Kraj2").transform.position);
        Assert.True(Roof.roofArea > area + 1);
    }

    [Fact]
    public void RidgePointDraggedIn3DFollowsTheCursorAtItsHeight()
    {
        StartHouse();
        Press("Редактировать");
        Press("Крыша");
        Press("Править");
        float area = Roof.roofArea;
        Aim(Roof.vecKonek[1, 1]);
        Assert.Equal("Konek1", Camera1.nameBlock);
        Host.Down(0);
        Aim(new Vector3(4, 5.7f, 10.2f));
        Assert.True(Roof.fMoveKonek);
        Host.Up(0);
        Near(new Vector3(4, 5.7f, 10.2f), Roof.vecKonek[1, 1]);
        Near(Roof.vecKonek[1, 1], Host.Find("Konek1").transform.position);
        // the slopes grow a little; the back gable (9.6 m²), still upright, stays a wall
        Assert.InRange(Roof.roofArea, area, area + 1);
    }

    [Fact]
    public void LoadedProjectRebuildsItsRoof()
    {
        StartHouse();
        Press("Редактировать");
        Press("Крыша");
        Press("Править");
        Vector3 kraj = Roof.vecKraj[1, 2], moved = new Vector3(7.2f, 2.7f, 11.2f);
        Aim(kraj);
        Host.Down(0);
        Aim(moved);
        Host.Up(0);
        float area = Roof.roofArea;
        Main.fileName = "крыша";
        Press("Сохранить");
        // the eave point back at the house's corner, then the saved project loaded
        Aim(moved);
        Host.Down(0);
        Aim(kraj);
        Host.Up(0);
        Assert.True(Roof.roofArea < area - 1);
        Press("Открыть");
        Press("Загрузить");
        Until(() => Main.fLoadData && !Main.fLoad);
        Near(moved, Host.Find("Kraj2").transform.position);
        Assert.Equal(area, Roof.roofArea, 2);
    }

    [Fact]
    public void WallStretchedByItsEnd()
    {
        StartHouse();
        Press("Редактировать");
        Press("Править");
        // the right wall of floor 1: x = 6, z 0..10, top at 2.7
        Aim(new Vector3(6, 2.7f, 5));
        Host.Down(0);
        Host.Up(0);
        Host.Frames(10);
        Assert.Equal("Block6", Main.nameModify);
        Aim(new Vector3(6, 2.7f, 7));
        Assert.Equal("-", Main.typeCursor);
        Aim(new Vector3(6.1f, 2.7f, 9.9f));
        Assert.Equal("Kraj", Main.typeCursor);
        Near(new Vector3(6, 1.35f, 10), Host.Find("Marker").transform.position);
        Near(new Vector3(6, 1.35f, 10), Pointer.vecPosition);
        Host.Down(0);
        Host.Frames(10);
        Aim(new Vector3(6, 0, 12));
        Host.Up(0);
        Assert.Equal(12f, Main.aVecBlockScale[6].x, 1);
        Near(new Vector3(6, 1.35f, 6), Main.aVecBlock[6]);
    }
}
