using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class ServerTests
{
    /// <summary>
    /// Starts the server stand-in in-process on a free port, with a copy of data/ (plus
    /// data/sites/&lt;site&gt;.txt holding siteText when site is given) and an empty projects folder,
    /// both under dir; points Host.ServerUrl (so ServerData.urlServer) at it. Dispose it to stop.
    /// </summary>
    public static HttpListener StartServer(out string dir, string site = null, string siteText = null)
    {
        dir = Directory.CreateTempSubdirectory("house").FullName;
        string repo = System.AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(repo, "data", "price.txt"))) repo = Path.GetDirectoryName(repo);
        Directory.CreateDirectory(Path.Combine(dir, "data", "sites"));
        foreach (string file in new[] { "price.txt", "site.txt" })
            File.Copy(Path.Combine(repo, "data", file), Path.Combine(dir, "data", file));
        if (site != null) File.WriteAllText(Path.Combine(dir, "data", "sites", site + ".txt"), siteText);
        var tcp = new TcpListener(IPAddress.Loopback, 0);
        tcp.Start();
        int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
        tcp.Stop();
        Host.ServerUrl = "http://localhost:" + port + "/";
        return WebServer.Start(port, Path.Combine(dir, "data"), Path.Combine(dir, "projects"));
    }

    static string sharedUrl;

    // The server stand-in with the shipped data, started once and shared; Host.ServerUrl points at it.
    internal static void SharedServer()
    {
        if (sharedUrl == null) { StartServer(out _); sharedUrl = Host.ServerUrl; }
        Host.ServerUrl = sharedUrl;
    }

    static List<GameObject> Blocks() => Engine.Objects.Where(go => go.GetComponent<Block>() != null).ToList();

    internal static List<string> Shapes() =>
        Blocks().Select(b => b.transform.position + " " + b.transform.localScale + " " + b.transform.eulerAngles).OrderBy(s => s).ToList();

    [Fact]
    public void CalculationReadsThePriceList()
    {
        using HttpListener server = StartServer(out string dir);
        File.WriteAllText(Path.Combine(dir, "data", "price.txt"),
            "# проба\nwall;1;Кирпич пробный;17\nroof;1;Черепица пробная;99\nbeton;1;М150;3000\n");
        Host.Start("wwww");
        Host.Frames(300);
        Assert.True(Main.fPriceReadComplete);
        Assert.Equal("Кирпич пробный", Menu.sTypeWall);
        Assert.Equal("М150", Price.fundamentBetonNameChoice);
        Main.fCalc = true;
        Host.Frames(3);
        Assert.False(Main.fCalc);
        Assert.Contains("Материал:Кирпич пробный", Calculate.Result);
        Assert.Contains("Цена, шт:17", Calculate.Result);
        Assert.Contains("Материал: Черепица пробная", Calculate.Result);
        Assert.Contains("Цена за м2:99руб", Calculate.Result);
        // прайс читается один раз, а не в каждом кадре
        Assert.True(ServerData.fReadPriceBegin && !Main.fReadPrice);
    }

    [Fact]
    public void ProjectIsSavedListedAndLoadedBack()
    {
        using HttpListener server = StartServer(out string dir);
        Host.Start("wwww");
        // десятичная запятая системы (Host.Start снова ставит инвариантную культуру)
        CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
        Host.Frames(300);
        List<string> saved = Shapes();
        int elements = Engine.Objects.Count(go => go.GetComponent<Element>() != null);
        int plates = Engine.Objects.Count(go => go.GetComponent<Plate>() != null);
        Assert.Equal(8, saved.Count);
        Main.fileName = "дом 1";
        SaveLoad.SaveWWWData();
        Host.Frames(2);
        Assert.False(Main.fSaveData);
        Assert.Equal(ServerData.hbData, File.ReadAllText(Path.Combine(dir, "projects", Main.dirName, "дом 1")));

        // другой дом в новой сцене; в меню работы список проектов и загрузка сохраненного
        Host.Start("wwww");
        CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
        Main.houseLenght = 14;
        Host.Frames(300);
        Assert.NotEqual(saved, Shapes());
        Assert.True(Host.Press("Редактировать"));
        Main.fLoadFileList = true;
        Host.Frames(2);
        Assert.True(Main.fLoadFileListComplete);
        Assert.Equal(new object[] { "дом 1" }, Main.aFileName.ToArray());
        Main.fileName = "дом 1";
        Main.fLoadBegin = true;
        Host.Frames(200);
        Assert.True(Main.fLoadData && !Main.fLoad);
        Assert.Equal(9, Main.num);
        Assert.Equal(saved, Shapes());
        Assert.Equal(elements, Engine.Objects.Count(go => go.GetComponent<Element>() != null));
        Assert.Equal(plates, Engine.Objects.Count(go => go.GetComponent<Plate>() != null));
        // сохраненный снова проект - те же 8 стен, без слота 0, удаленного при загрузке
        SaveLoad.SaveWWWData();
        Assert.Equal(8, ServerData.hbData.Split("fB+").Length - 1);
    }

    [Fact]
    public void SiteDataDecidesWhatTheHouseGets()
    {
        using HttpListener server = StartServer(out _, "www-nofund-example", "wall=1\nwindow=1\nplate=1\nroof=1\n");
        Host.Start("wwww", "www.nofund.example");
        Host.Frames(300);
        Assert.True(Main.fSiteReadDataComplete && Main.fSiteWall && !Main.fSiteFundament);
        Assert.Equal(4, Blocks().Count);
        Assert.DoesNotContain(Blocks(), b => b.layer == Main.layerFundament);
        // the roof follows the site's roof, not its doors
        Assert.Equal(4, Roof.numKrajPoint[1]);

        // сайт, которого сервер не знает, получает все части (data/site.txt)
        Host.Start("wwww", "www.other.example");
        Host.Frames(300);
        Assert.Equal(4, Blocks().Count(b => b.layer == Main.layerFundament));
        Assert.Equal(8, Blocks().Count);
    }
}
