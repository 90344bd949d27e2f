using System.IO;
using System.Net;
using UnityEngine;
using Xunit;

// The master menu's choices read by the calculation; the work menu's view (Camera1): 3D orbit, zoom, pan, 2D plan.
public class ViewTests
{
    [Fact]
    public void FoundationWallAndRoofChoicesReachTheCalculation()
    {
        MenuTests.StartHouse();
        MenuTests.Press("Фундамент");
        MenuTests.Press("Ростверковый");
        MenuTests.Press("Котлован техникой");
        MenuTests.Press("Оклеечная");
        MenuTests.Press("ЭТАЖ 1");
        MenuTests.Press("Материал: " + Menu.sTypeWall);
        MenuTests.Press("Шлакоблок");
        MenuTests.Press("КРЫША");
        MenuTests.Press("Ондулин");
        MenuTests.Press("Расчет");
        for (int i = 0; i < 300 && Main.fCalc; i++) Host.Frames(1);
        Assert.Equal((1, 1, true, 2, 20, 3), (Menu.typeFundament, Menu.typeFundamentKotlovan, Menu.typeFundamentGidroizolyatsiyaIs,
            Menu.typeFundamentGidroizolyatsiya, Menu.typeWallOnly, Menu.typeMaterialRoof));
        foreach (string s in new[] { "Ростверковый", "техникой", "Материал:Шлакоблок", "Цена, шт:45", "Материал: Ондулин", "Цена за м2:300руб" })
            Assert.Contains(s, Calculate.Result);
        Assert.True(Calculate.sFund > 0);
        Assert.Equal(Calculate.sFund * Price.gidroizolyatsiyaOkleechnaya, Calculate.totalFundGidroizolyatsiya);
        Assert.Equal(Calculate.totalFundWorkKotlovan + Calculate.totalFundWorkWall + Calculate.totalFundWorkPillar
            + Calculate.totalFundGidroizolyatsiya, Calculate.totalFundWork);
    }

    static void Calculation() { MenuTests.Press("Расчет"); for (int i = 0; i < 300 && Main.fCalc; i++) Host.Frames(1); }

    static void WallMaterial(string name) { MenuTests.Press("Материал: " + Menu.sTypeWall); MenuTests.Press(name); Calculation(); }

    [Fact]
    public void ReportOfTheChoicesPricesEachPartOnce()
    {
        MenuTests.StartHouse();
        MenuTests.Press("Фундамент");
        MenuTests.Press("Ростверковый");
        MenuTests.Press("Обмазочная");
        Calculation();
        MenuTests.Press("Без гидроизоляции");
        MenuTests.Press("ЭТАЖ 1");
        // дом 10 x 6 м: ленточный 0.4 x 2.1 м и 10 столбов d 0.4 м по 2 м; бетон М200, Профнастил,
        // копка вручную, заливка; плиты: кран на уровень 0 и на 1 этаж; стяжка 1 этажа по плитам 0 и 1 уровня
        float v = 2 * (10 + 6) * 0.4f * 2.1f + 10 * Mathf.PI * 0.2f * 0.2f * 2;
        float material = v * Price.fundamentBeton[1] + Roof.roofArea * Price.roof[1];
        float work = v * (Price.kotlovanVykopatVruchnuu + Price.zalivkaFundamenta) + Roof.roofArea * Price.krovelnyeRaboty
            + 2 * Price.montazhPlitKran + 2 * 60 * Price.cementnayaStyazhka;
        // стены 1 этажа 78 м2 без 5 окон 1.1 x 1.2 и двери 0.9 x 2; Кирпич с облицовкой: 1 + 0.5 кирпича (грань со швом
        // 0.075 x 0.13 м, округляется по стене) и утеплитель, работы по объему кирпича 0.25 x 0.12 x 0.065 м
        float wall = 2 * (10 + 6) * 2.7f - 5 * 1.1f * 1.2f - 0.9f * 2;
        WallMaterial("Кирпич с облицовкой");
        Assert.Equal(work + (1.5f * wall / (0.075f * 0.13f) + wall) * 0.25f * 0.12f * 0.065f * Price.brickwork, Calculate.totalWork, 100f);
        // Шлакоблок: 1.5 блока (Convert дает 2) 0.4 x 0.2 x 0.2 м
        float n = 2 * Mathf.Round(wall / (0.4f * 0.2f));
        WallMaterial("Шлакоблок");
        Assert.Contains("количество: " + n + " ", Calculate.Result);
        Assert.Equal(material + n * Price.wall[20], Calculate.totalMaterial, 2f);
        Assert.Equal(work + n * 0.4f * 0.2f * 0.2f * Price.brickwork, Calculate.totalWork, 2f);
        // доски 100 x 50 мм на каждые 0.7 м стены
        WallMaterial("Каркас");
        Assert.Equal(material + Mathf.Round(2 * (10 + 6) / 0.7f * 2.7f * 0.1f * 0.05f * Price.doska100x50), Calculate.totalMaterial, 2f);
        // стена меню работы из каркаса: объем досок (0.01 м3) - один раз
        BlockTests.Edit(); MenuTests.Press("Окно"); MenuTests.Press("Стена"); MenuTests.Press("Мастер"); Calculation();
        Assert.Equal((60, Mathf.Round(2 * (10 + 6) / 0.7f * 2.7f * 0.1f * 0.05f * 100) / 100), (Menu.typeWall, Calculate.totalKarkasPlank));
    }

    [Fact]
    public void TwoFloorsTotalsCountEachFloorsScreedAndEveryCostOnce()
    {
        MenuTests.StartHouse();
        MenuTests.Press("+ Этажи");
        // лишняя плита 10 x 1 м на уровне 2
        BlockTests.Edit();
        MenuTests.Press("2");
        MenuTests.Press("Плита");
        RoofTests.Aim(new Vector3(9, 0, 3));
        Host.Down(0);
        Host.Frames(2);
        Host.Up(0);
        MenuTests.Press("Мастер");
        Calculation();
        // стяжка этажа i по плитам уровней i-1 и i, по 6 полос 10 x 1 м; бетон - в материалах, копка и заливка
        // ленточного 10 x 6 м 0.4 x 2.1 м - в работах, кран на плиты уровней 0, 1 и 2
        Assert.Equal((120f, 130f), (Calculate.sCementnayaStyazhka[1], Calculate.sCementnayaStyazhka[2]));
        float v = 2 * (10 + 6) * 0.4f * 2.1f, bricks = Calculate.aNWallMaterial[1] + Calculate.aNWallMaterial[2];
        Assert.Equal(v * Price.fundamentBeton[1] + Roof.roofArea * Price.roof[1] + bricks * Price.wall[1], Calculate.totalMaterial, 2f);
        Assert.Equal(v * (Price.kotlovanVykopatVruchnuu + Price.zalivkaFundamenta) + Roof.roofArea * Price.krovelnyeRaboty + 3 * Price.montazhPlitKran
            + 250 * Price.cementnayaStyazhka + bricks * 0.25f * 0.12f * 0.065f * Price.brickwork, Calculate.totalWork, 2f);
    }

    [Fact]
    public void AeratedConcreteIsPricedByEachFloorsBlocks()
    {
        using HttpListener server = ServerTests.StartServer(out string dir);
        File.AppendAllText(Path.Combine(dir, "data", "price.txt"), "wall;36;Газобетонный блок;180\n");
        Host.Start("wwww");
        Host.Frames(300);
        Menu.typeWallOnly = 35;
        Main.numFloorMax = 3;
        Host.Frames(300);
        Main.fCalc = true;
        Host.Frames(3);
        Assert.NotNull(Calculate.Result);
        for (int floor = 1; floor <= 3; floor++)
        {
            Assert.True(Calculate.aNWallMaterialPenobeton[floor] > 0);
            Assert.Equal(Calculate.aNWallMaterialPenobeton[floor] * 180f, Calculate.totalPenobetonMaterial[floor], 1);
            Assert.Equal(Calculate.totalPenobetonMaterial[floor] + Calculate.totalPenobetonWork[floor], Calculate.totalPenobeton[floor]);
        }
    }

    static void LooksAt(Transform t, Vector3 centre)
    {
        Assert.True((t.TransformDirection(Vector3.forward) - (centre - t.position).normalized).magnitude < 0.01f);
    }

    [Fact]
    public void OrbitZoomAndPanIn3DThenPlanIn2D()
    {
        MenuTests.StartHouse();
        MenuTests.Press("Редактировать");
        Transform cam = Host.Find("Camera").transform;
        Camera1 view = cam.GetComponent<Camera1>();
        Vector3 centre = new Vector3(Camera1.cameraX0, Camera1.cameraY0, Camera1.cameraZ0);
        // правая кнопка, курсор правее центра экрана: камера обходит центр по кругу
        float angle = Camera1.cameraAngleY, r = view.cameraR;
        Vector3 at = cam.position;
        Host.Mouse(1100, 400);
        Host.Down(1);
        Host.Frames(5);
        Host.Up(1);
        Assert.True(Camera1.cameraAngleY > angle);
        Assert.True((cam.position - at).magnitude > 0.1f);
        Assert.Equal(r, (cam.position - centre).magnitude, 2);
        LooksAt(cam, centre);
        // колесо приближает
        Host.Scroll(0.3f);
        Assert.Equal(r - 3, view.cameraR, 3);
        // средняя кнопка: перетаскивание сдвигает центр обзора
        Host.Mouse(800, 300);
        Host.Down(2);
        Host.Mouse(900, 250);
        Host.Frames(3);
        Host.Up(2);
        Assert.NotEqual((centre.x, centre.z), (Camera1.cameraX0, Camera1.cameraZ0));
        LooksAt(cam, new Vector3(Camera1.cameraX0, Camera1.cameraY0, Camera1.cameraZ0));
        // уровни 2 и 3: центр обзора на 3 м выше пола этажа
        MenuTests.Press("2");
        float y2 = Camera1.cameraY0;
        MenuTests.Press("3");
        Assert.Equal((Main.height[1] + 3, Main.height[1] + Main.height[2] + 3), (y2, Camera1.cameraY0));
        // 2D: вид сверху над центром, ортогональная проекция, колесо меняет размер в пределах 2..48
        MenuTests.Press("2D");
        Camera camera = cam.GetComponent<Camera>();
        Assert.True(camera.orthographic);
        Assert.Equal((Camera1.cameraX0, Camera1.cameraZ0), (cam.position.x, cam.position.z));
        Assert.True((cam.TransformDirection(Vector3.forward) - Vector3.down).magnitude < 0.01f);
        float size = camera.orthographicSize;
        Host.Scroll(0.1f);
        Assert.Equal(size * 0.8f, camera.orthographicSize, 3);
        Host.Scroll(1);
        Assert.Equal(2, camera.orthographicSize);
        Host.Scroll(-20);
        Assert.Equal(48, camera.orthographicSize);
    }
}
