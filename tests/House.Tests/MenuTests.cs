using System.Linq;
using UnityEngine;
using Xunit;

// The master and work menus (Menu), clicked by their texts on the main scene.
public class MenuTests
{
    // The server stand-in in-process on a free port (site data, price list); the house built, help closed.
    internal static void StartHouse()
    {
        ServerTests.SharedServer();
        Host.Start("wwww", "site.example");
        Built();
        Main.fHelp = false;
        Host.Frames(2);
    }

    // Frames until Main's coroutines have built what was asked.
    internal static void Built()
    {
        Host.Frames(2);
        for (int i = 0; i < 600 && (Main.num == 0 || Main.fCreateHouse || Main.fAddElement); i++) Host.Frames(1);
        Host.Frames(5);
    }

    internal static void Press(string text)
    {
        Assert.True(Host.Press(text), "no button " + text);
        Built();
    }

    static int Live(string prefix) { return Engine.Objects.Count(go => go.name.StartsWith(prefix)); }

    [Fact]
    public void SizeChangeMovesThePlates()
    {
        StartHouse();
        int plates = Live("Plate");
        Press("+ Длина");
        Assert.Equal(11f, Main.houseLenght);
        Assert.Equal(11f, Main.aVecPlateScale[1].x);
        Assert.Contains(Host.Screen(), d => d.Text == "Длина: 11 м");
        // the plates widen also while the roof's choices are shown (level 10)
        Press("КРЫША");
        Press("+ Ширина");
        Assert.Equal(7f, Main.houseWidth);
        Assert.Equal(plates + 2, Live("Plate"));
        // a half-metre width lays no strip over and over: the page chosen stays
        Main.houseWidth = 6.5f;
        Press("ЭТАЖ 1");
        Assert.Equal(1, Main.numFloor);
    }

    [Fact]
    public void FloorAddedAndRemoved()
    {
        StartHouse();
        int blocks = Live("Block");
        Press("+ Этажи");
        Assert.Equal(2, Main.numFloorMax);
        Assert.Equal(blocks + 4, Live("Block"));
        Assert.Equal(Main.aNumWindow[1, 4], Main.aNumWindow[2, 4]);
        Press("- Этажи");
        Assert.Equal(1, Main.numFloorMax);
        Assert.Equal(blocks, Live("Block"));
        Assert.Equal(0, Main.aNumWindow[2, 4]);
        Press("- Этажи");
        Assert.Equal(1, Main.numFloorMax);
    }

    [Fact]
    public void WindowAddedAndRemovedOnAWall()
    {
        StartHouse();
        Press("ЭТАЖ 1");
        int windows = Live("Window");
        Press("+ Окна спереди");
        Assert.Equal(2, Main.aNumWindow[1, 1]);
        Assert.Equal(windows + 1, Live("Window"));
        Press("- Окна спереди");
        Press("- Окна спереди");
        Press("- Окна спереди");
        Assert.Equal(0, Main.aNumWindow[1, 1]);
        Assert.Equal(windows - 1, Live("Window"));
        // two quick clicks lay two windows, not a third
        Assert.True(Host.Press("+ Окна спереди"));
        Host.Down(0);
        Host.Up(0);
        Built();
        Assert.Equal((2, windows + 1), (Main.aNumWindow[1, 1], Live("Window")));
    }

    [Fact]
    public void WindowRemovedAndAddedAgainIsLaidAtItsPlace()
    {
        StartHouse();
        Press("ЭТАЖ 1");
        // the right wall's second window, slot 5
        Vector3 second = Host.Find("Window5").transform.position;
        Press("- Окна справа");
        Assert.Null(Host.Find("Window5"));
        Press("+ Окна справа");
        Assert.Equal(2, Main.aNumWindow[1, 4]);
        BlockTests.Near(second, Host.Find("Window7").transform.position);
    }

    [Fact]
    public void CalculationShownUntilClosed()
    {
        StartHouse();
        // the master's openings leave Menu.typeWall on doors; a click over the house places none
        Press("ЭТАЖ 1");
        Press("+ Окна справа");
        int elements = Main.numElement;
        Press("Расчет");
        for (int i = 0; i < 300 && Main.fCalc; i++) Host.Frames(1);
        Host.Frames(1);
        Assert.Contains(Host.Screen(), d => d.Text.StartsWith("-ФУНДАМЕНТ-") && d.Text.Contains("Общая стоимость"));
        Press("Закрыть расчет");
        Assert.DoesNotContain(Host.Screen(), d => d.Text.StartsWith("-ФУНДАМЕНТ-"));
        Assert.Equal(elements, Main.numElement);
    }

    [Fact]
    public void WorkMenuAndBack()
    {
        StartHouse();
        Press("Редактировать");
        Assert.Equal("menuWork", Menu.sMenutype);
        Assert.Equal(1, Menu.numButEdit);
        Press("Править");
        Assert.Equal("mod", Main.operation);
        Press("Окно");
        Assert.Equal(100, Menu.typeWall);
        Press("Мастер");
        Assert.Equal("menuMaster", Menu.sMenutype);
        Assert.Contains(Host.Screen(), d => d.Text == "Расчет");
        Assert.DoesNotContain(Host.Screen(), d => d.Text == "Добавить");
    }
}
