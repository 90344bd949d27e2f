using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Walls (Block) and openings (Element): the master house, drawing and clicking in the work menu.
public class BlockTests
{
    // The house that the master menu builds from the site data of the server stand-in.
    internal static void StartHouse() { MenuTests.StartHouse(); }

    internal static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual); }

    // Work menu on floor 1, help closed.
    internal static void Edit() { Main.fHelp = false; Assert.True(Host.Press("Редактировать")); Host.Frames(2); }

    // Moves the mouse over the 3D view until the cursor picks an object named prefix + n.
    static string Aim(string prefix)
    {
        for (int y = 100; y < 700; y += 30)
            for (int x = 200; x < 1260; x += 30)
            {
                Host.Mouse(x, y);
                Host.Frames(1);
                if (Camera1.nameBlock.StartsWith(prefix)) return Camera1.nameBlock;
            }
        throw new Exception("nothing named " + prefix + " under the cursor");
    }

    static string Click(string prefix) { string name = Aim(prefix); Host.Down(0); Host.Up(0); return name; }

    static int Slot(string name) { return int.Parse(new string(name.Where(char.IsDigit).ToArray())); }

    [Fact]
    public void MasterBuildsTheHouse()
    {
        StartHouse();
        Assert.Equal(8, Main.num);
        // foundation: front, rear, right, left, height[0] deep; then the same sides of floor 1
        Vector3[] at = { new Vector3(3, -1.05f, 0), new Vector3(3, -1.05f, 10), new Vector3(6, -1.05f, 5), new Vector3(0, -1.05f, 5),
                         new Vector3(3, 1.35f, 0), new Vector3(3, 1.35f, 10), new Vector3(6, 1.35f, 5), new Vector3(0, 1.35f, 5) };
        for (int i = 0; i < 8; i++)
        {
            float lenght = i % 4 < 2 ? 6 : 10, h = i < 4 ? 2.1f : 2.7f, z = i < 4 ? 0.4f : 0.375f;
            Near(at[i], Host.Find("Block" + i).transform.position);
            Near(new Vector3(lenght, h, z), Main.aVecBlockScale[i]);
            Assert.Equal((i % 4 < 2 ? 0 : 90, i < 4 ? 0 : 1, i < 4 ? Main.layerFundament : Main.layerFloor1),
                         (Mathf.Round(Main.aVecBlockRotate[i].y), Main.aBlockFloor[i], Host.Find("Block" + i).layer));
            Assert.Equal(i < 4 ? new[] { lenght * h * z, 2 * lenght * h, 0 } : new[] { 0, 0, lenght * h * z },
                         new[] { Calculate.aVFund[i], Calculate.aS2Fund[i], Calculate.aVWall[i] });
        }
        // windows 1, 1, 1, 2 (front, back, left, right) on a 0.9 m sill, then the left wall's door on the floor
        Assert.Equal(7, Main.numElement);
        int[] parent = { 4, 5, 7, 6, 6, 7 };
        Vector3[] open = { new Vector3(3, 1.5f, 0), new Vector3(3, 1.5f, 10), new Vector3(0, 1.5f, 20 / 3f),
                           new Vector3(6, 1.5f, 20 / 3f), new Vector3(6, 1.5f, 10 / 3f), new Vector3(0, 1, 10 / 3f) };
        for (int i = 1; i <= 6; i++)
        {
            GameObject go = Host.Find((i < 6 ? "Window" : "Door") + i);
            Near(open[i - 1], go.transform.position);
            Near(i < 6 ? new Vector3(1.1f, 1.2f, 0.475f) : new Vector3(0.9f, 2, 0.475f), Main.aVecElementScale[i]);
            Near(Main.aVecBlockRotate[parent[i - 1]], Main.aVecElementRotate[i]);
            Assert.Equal((parent[i - 1], i < 6 ? 100 : 200, Main.layerDoorWindow1), (Main.aElementParent[i], Main.aElementType[i], go.layer));
        }
        // the price: openings are taken off their walls' brick count
        Assert.True(Host.Press("Расчет"));
        for (int i = 0; i < 300 && Main.fCalc; i++) Host.Frames(1);
        int bricks = 0;
        for (int j = 4; j < 8; j++)
        {
            float s = Main.aVecBlockScale[j].x * Main.aVecBlockScale[j].y;
            for (int e = 1; e <= 6; e++) if (parent[e - 1] == j) s -= Main.aVecElementScale[e].x * Main.aVecElementScale[e].y;
            bricks += Convert.ToInt16(1.5f * s / (0.075f * 0.13f));
        }
        Assert.Equal(bricks, Calculate.aNWallMaterial[1]);
    }

    [Fact]
    public void WallIsDrawnWithTheMouse()
    {
        StartHouse();
        Edit();
        Assert.True(Host.Press("2D"));
        Host.Frames(5);
        // plan view: screen right is +z, screen up is -x, 36 pixels a metre around (3, 5); from (-4, 2) to (-4, 6)
        Host.Mouse(715 - 3 * 36, 360 + 7 * 36);
        Host.Frames(2);
        Host.Down(0);
        Host.Mouse(715 + 1 * 36, 360 + 7 * 36);
        Host.Frames(3);
        // the size label: length, thickness (Ш), height (В)
        Assert.Equal(new[] { "Д:4", "Ш:0.38", "В:2.7" }, Host.Screen().Select(d => d.Text).Where(t => t.Length > 1 && t[1] == ':').ToArray());
        Host.Up(0);
        Host.Frames(3);
        Assert.Equal(9, Main.num);
        Near(new Vector3(-4, 1.35f, 4), Host.Find("Block8").transform.position);
        Near(new Vector3(4, 2.7f, 0.375f), Main.aVecBlockScale[8]);
        Assert.Equal((90f, 1, Main.layerFloor1), (Mathf.Round(Main.aVecBlockRotate[8].y), Main.aBlockFloor[8], Host.Find("Block8").layer));
        Assert.Equal(4 * 2.7f * 0.375f, Calculate.aVWall[8], 3);
    }

    [Fact]
    public void WallsAreDrawnOneAfterAnother()
    {
        StartHouse();
        Assert.True(Host.Press("Расчет"));
        for (int i = 0; i < 300 && Main.fCalc; i++) Host.Frames(1);
        // Закрыть расчет is drawn over the house: its click starts no drag, so Окно on the bare ground makes nothing
        Assert.True(Host.Press("Закрыть расчет"));
        Edit();
        Assert.True(Host.Press("Окно"));
        Host.Mouse(1200, 100);
        Host.Frames(2);
        Host.Down(0);
        Host.Up(0);
        Assert.True(Host.Press("Стена"));
        // 3D: aimed at the point; plan: screen right is +z, screen up is -x, 36 pixels a metre around (3, 5)
        void To(Vector3 p) { if (Main.f3D) RoofTests.Aim(p); else { Host.Mouse(715 + (p.z - 5) * 36, 360 + (3 - p.x) * 36); Host.Frames(2); } }
        void Draw(Vector3 from, Vector3 to) { To(from); Host.Down(0); To(to); Host.Up(0); Host.Frames(3); }
        // 3D, floor 1: out from the front wall's face
        Draw(new Vector3(1.5f, 1.35f, -0.19f), new Vector3(1.5f, 0, -2));
        Draw(new Vector3(4.5f, 1.35f, -0.19f), new Vector3(4.5f, 0, -3));
        Assert.True(Host.Press("2D"));
        Host.Frames(5);
        Draw(new Vector3(-4, 0, 2), new Vector3(-4, 0, 6));
        // beyond the first one's end, so no wall lies within the snap's 3 m
        Draw(new Vector3(-6, 0, 7), new Vector3(-6, 0, 9));
        Assert.True(Host.Press("2"));
        Draw(new Vector3(-4, 0, 2), new Vector3(-4, 0, 5));
        // a start 0.8 m beside that floor-2 wall snaps onto its face: the probes run level
        To(new Vector3(-3, 0, 3));
        Assert.True(Pointer.fNear);
        Near(new Vector3(-3.8125f, 4.05f, 3), Pointer.vecPosition);
        Assert.True(Host.Press("3D"));
        Host.Frames(3);
        Assert.Equal((13, 7), (Main.num, Main.numElement));
        Vector3[] at = { new Vector3(1.5f, 1.35f, -1.1f), new Vector3(4.5f, 1.35f, -1.6f), new Vector3(-4, 1.35f, 4), new Vector3(-6, 1.35f, 8), new Vector3(-4, 4.05f, 3.5f) };
        float[] lenght = { 1.8f, 2.8f, 4, 2, 3 };
        for (int i = 0; i < 5; i++)
        {
            Near(at[i], Host.Find("Block" + (8 + i)).transform.position);
            Near(new Vector3(lenght[i], 2.7f, 0.375f), Main.aVecBlockScale[8 + i]);
            Assert.Equal(i < 4 ? 1 : 2, Main.aBlockFloor[8 + i]);
        }
    }

    [Fact]
    public void WindowIsClickedOntoAWall()
    {
        StartHouse();
        Edit();
        Assert.True(Host.Press("Окно"));
        string wall = Aim("Block");
        Vector3 point = Camera1.vecPoint;
        Host.Down(0);
        Host.Up(0);
        Host.Frames(2);
        GameObject window = Host.Find("Window7");
        Near(point, window.transform.position);
        Near(new Vector3(1.1f, 1.2f, 0.475f), window.transform.localScale);
        Near(Main.aVecBlockRotate[Slot(wall)], Main.aVecElementRotate[7]);
        Assert.Equal((Slot(wall), 100, 1, Main.layerDoorWindow1, 8),
                     (Main.aElementParent[7], Main.aElementType[7], Main.aElementFloor[7], window.layer, Main.numElement));
    }

    [Fact]
    public void WallsAndOpeningsFollowAndGo()
    {
        StartHouse();
        // a longer house: side walls stretch, the rear wall and the openings move
        Assert.True(Host.Press("+ Длина"));
        Host.Frames(2);
        Near(new Vector3(11, 2.7f, 0.375f), Main.aVecBlockScale[7]);
        Near(new Vector3(0, 1.35f, 5.5f), Host.Find("Block7").transform.position);
        Near(new Vector3(3, 1.35f, 11), Main.aVecBlock[5]);
        Assert.Equal(11 * 2.7f * 0.375f, Calculate.aVWall[7], 3);
        Near(new Vector3(6, 1.5f, 11 / 3f), Host.Find("Window5").transform.position);
        // one window less on the right: the second goes, the first moves to the middle
        Assert.True(Host.Press("- Окна справа"));
        Host.Frames(2);
        Assert.Null(Host.Find("Window5"));
        Assert.Equal(Vector3.zero, Main.aVecElementScale[5]);
        Near(new Vector3(6, 1.5f, 5.5f), Host.Find("Window4").transform.position);
        // a second floor stands on the first, then goes with its openings
        Assert.True(Host.Press("+ Этажи"));
        Host.Frames(40);
        Assert.Equal(12, Main.num);
        Near(new Vector3(3, 2.7f + 1.35f, 0), Main.aVecBlock[8]);
        Assert.Equal(Main.layerFloor2, Host.Find("Block8").layer);
        Assert.Contains(Engine.Objects, g => g.name.StartsWith("Window") && g.layer == Main.layerDoorWindow2);
        Assert.True(Host.Press("- Этажи"));
        Host.Frames(2);
        for (int i = 8; i < 12; i++) Assert.Null(Host.Find("Block" + i));
        Assert.Equal((Vector3.zero, 0f), (Main.aVecBlockScale[9], Calculate.aVWall[9]));
        Assert.DoesNotContain(Engine.Objects, g => g.layer == Main.layerDoorWindow2);
        // work menu, Удалить, floor 1: a click removes the wall with its openings, or the window under the cursor
        Edit();
        Assert.True(Host.Press("Удалить") && Host.Press("1") && Host.Press("Стена"));
        string wall = Click("Block");
        Assert.Null(Host.Find(wall));
        Assert.Equal((Vector3.zero, 0f), (Main.aVecBlockScale[Slot(wall)], Calculate.aVWall[Slot(wall)]));
        Assert.Contains(Slot(wall), Main.aElementParent);
        for (int e = 1; e < Main.numElement; e++) if (Main.aElementParent[e] == Slot(wall)) Assert.Equal(Vector3.zero, Main.aVecElementScale[e]);
        Assert.True(Host.Press("Окно"));
        string window = Click("Window");
        Assert.Null(Host.Find(window));
        Assert.Equal(Vector3.zero, Main.aVecElementScale[Slot(window)]);
    }

    [Fact]
    public void FoundationIsGeneratedUnderTheFirstFloorWalls()
    {
        StartHouse();
        Edit();
        Assert.True(Host.Press("Фундамент по стенам"));
        Host.Frames(10);
        var fund = Engine.Objects.Where(g => g.GetComponent<Block>() != null && g.layer == Main.layerFundament).ToList();
        Assert.Equal(4, fund.Count);
        for (int i = 4; i < 8; i++)
            Assert.Contains(fund, f => (f.transform.position - new Vector3(Main.aVecBlock[i].x, -1.05f, Main.aVecBlock[i].z)).magnitude < 0.01f
                && (f.transform.localScale - new Vector3(Main.aVecBlockScale[i].x, 2.1f, 0.4f)).magnitude < 0.01f);
        // the next wall takes a free slot
        Assert.Equal(Vector3.zero, Main.aVecBlockScale[Main.num]);
    }
}
