/*
 * Drives the start scripts end to end: some tests feed command lines to Program.Main through
 * standard input, and others start a scene with Host.Start and advance frames. Output captures
 * what the scripts print, such as external calls, opened addresses and statistics, so the tests
 * can search it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share static state and one engine: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    /// <summary>
    /// Console.Out is put back in finally, so a throwing action still leaves later tests printing
    /// to the real console; the captured text is returned whole.
    /// </summary>
    static string Output(Action run)
    {
        TextWriter old = Console.Out;
        var sw = new StringWriter();
        Console.SetOut(sw);
        try { run(); } finally { Console.SetOut(old); }
        return sw.ToString();
    }

    [Fact]
    public void StartScriptGoesFromSplashToMainMenu()
    {
        Console.SetIn(new StringReader("frames 100\nscreen\nframes 100\nscreen\nquit\n"));
        string output = Output(() => Program.Main(new[] { "Begin" }));
        Assert.NotNull(Host.Find("Main"));
        Assert.Contains("Расчет", output.Substring(output.IndexOf("ExternalCall Initialization")));
    }

    [Fact]
    public void TwoTypedProjectsAreSavedListedAndLoadedBack()
    {
        using var server = ServerTests.StartServer(out _);
        // the work menu's name field [5,305,140,30] is clicked at its centre (from the bottom-left), its blank erased
        string edit = "frames 300\npress Закрыть\npress Редактировать\nframes 5\n", name = "mouse 75 480\ndown 0\nup 0\ntype \\b";
        // Each Run starts the wwww scene anew, with edit in front and quit at the end, and returns
        // what it printed.
        string Run(string commands)
        {
            Console.SetIn(new StringReader(edit + commands + "quit\n"));
            return Output(() => Program.Main(new[] { "wwww" }));
        }
        // Открыть and Загрузить while no project is saved load nothing
        string output = Run("press Открыть\nframes 5\npress Загрузить\nframes 100\n" + name + "дом один\npress Сохранить\nframes 5\n");
        var first = ServerTests.Shapes();
        // After the first run there are 8 wall shapes, the early Загрузить has loaded nothing, and
        // no exception was printed.
        Assert.True(first.Count == 8 && !Main.fLoadData && !output.Contains("Exception"));
        // The second project is the house lengthened in the master menu, so its shapes must differ
        // from the first.
        Run("press Мастер\npress + Длина\nframes 5\npress Редактировать\n" + name + "дом два\npress Сохранить\nframes 5\n");
        var second = ServerTests.Shapes();
        Assert.NotEqual(first, second);
        foreach (var (project, saved) in new[] { ("дом один", first), ("дом два", second) })
        {
            // Pressing the project's name picks it in the opened list before Загрузить; the list
            // holds both names in the order asserted next.
            Assert.DoesNotContain("no button", Run("press Открыть\nframes 5\npress " + project + "\npress Загрузить\nframes 200\n"));
            Assert.Equal(new object[] { "дом два", "дом один" }, Main.aFileName.ToArray());
            Assert.True(Main.fLoadData && Main.fileName == project);
            Assert.Equal(saved, ServerTests.Shapes());
        }
    }

    [Fact]
    public void WorkPrints90()
    {
        Assert.Contains("90", Output(() => { Host.Start("Work"); Host.Frames(1); }));
    }

    [Fact]
    public void TrainingMovesAlongTheSunsArc()
    {
        Host.Start("training");
        Host.Frames(2);
        Vector3 start = Host.Find("training").transform.position;
        Host.Frames(24);
        Vector3 middle = Host.Find("training").transform.position;
        Host.Frames(50);
        Vector3 end = Host.Find("training").transform.position;
        // Starting left of x = -4, ending past x 4.9 and z 8.9 back at height 0, and above 1 in
        // between, the object travels an arc.
        Assert.True(start.x < -4 && end.x > 4.9f && end.z > 8.9f);
        Assert.True(middle.y > 1 && Mathf.Abs(end.y) < 0.01f);
    }

    [Fact]
    public void MeshTutorLaysARoadWhereTheGroundIsClicked()
    {
        Host.Start("MeshTutor");
        Host.Frames(1);
        // A press at the screen's centre lays exactly one Road: a four-vertex mesh set just above
        // the ground at about y 0.01.
        Host.Mouse(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2);
        Host.Down(0);
        GameObject road = Engine.Objects.Single(go => go.name.StartsWith("Road"));
        Assert.Equal(4, road.GetComponent<MeshFilter>().mesh.vertices.Length);
        Assert.True(Mathf.Abs(road.transform.position.y - 0.01f) < 0.01f);
    }

    [Fact]
    public void AnimCreateLaysBrickRowsAroundOpenings()
    {
        Host.Start("AnimCreate");
        Host.Frames(400);
        var bricks = Engine.Objects.Where(go => go.name.StartsWith("ShBlock")).ToList();
        Assert.True(bricks.Count > 40);
        Assert.Contains(bricks, b => Mathf.Abs(b.transform.eulerAngles.y - 90) < 0.1f);
        Assert.Contains(bricks, b => b.transform.localScale.x < 0.39f);
        // no brick centre lies inside an opening, and some row crossing each opening leaves it open
        foreach (Transform o in Engine.Objects.Where(go => go.name.StartsWith("DoorWindow")).Select(go => go.transform))
        {
            // Each brick's centre is taken into the opening's own frame along with half its
            // length, then kept when it lies within the opening's depth and within its height less
            // 0.01.
            var crossing = bricks.Select(b => (At: Quaternion.Inverse(o.rotation) * (b.transform.position - o.position), Half: b.transform.localScale.x / 2))
                .Where(b => Mathf.Abs(b.At.z) < o.localScale.z / 2 && Mathf.Abs(b.At.y) < o.localScale.y / 2 - 0.01f).ToList();
            Assert.DoesNotContain(crossing, b => Mathf.Abs(b.At.x) < o.localScale.x / 2 - 0.01f);
            // Bricks are grouped in rows by local height rounded to 0.1 m; at least one row must
            // have every brick's near end outside the opening's half-width.
            Assert.Contains(crossing.GroupBy(b => Mathf.Round(b.At.y * 10)), row => row.All(b => Mathf.Abs(b.At.x) - b.Half > o.localScale.x / 2 - 0.01f));
        }
    }

    [Fact]
    public void PageBridgeGetsTheSiteNameOrGivesUp()
    {
        string output = Output(() => { Host.Start("wwww", "www.my-site.example/house"); Host.Frames(150); });
        Assert.Contains("ExternalCall Initialization", output);
        // Dots and the slash in the site address become dashes in the folder name.
        Assert.Equal("www-my-site-example-house", ReadSiteName.txtDir);
        Host.Start("wwww");
        Host.Frames(450);
        Assert.Equal("nosite", ReadSiteName.txtDir);
        Host.Start("ReadFromWWW", "site.example");
        Host.Frames(1);
        Assert.Contains(Host.Screen(), d => d.Text == "site.example");
    }

    [Fact]
    public void HelpTourStepsAndWaitsForEdit()
    {
        Host.Start("wwww");
        Host.Frames(5);
        // an edit before step 6 does not count for it
        Assert.True(Host.Press("Редактировать"));
        Assert.True(Host.Press("Мастер"));
        // Six Далее presses from the start reach step 6, and Назад then Далее return to it; only
        // then does Редактировать move the tour to 7.
        for (int i = 0; i < 6; i++) Assert.True(Host.Press("Далее"));
        Assert.Equal(6, Help.numHelp);
        Assert.True(Host.Press("Назад"));
        Assert.True(Host.Press("Далее"));
        Assert.True(Host.Press("Редактировать"));
        Host.Frames(2);
        Assert.Equal(7, Help.numHelp);
        Assert.True(Host.Press("Закрыть"));
        Assert.False(Main.fHelp);
    }

    [Fact]
    public void SponsorBannerOpensItsAddressAndSlidesAway()
    {
        Host.Start("wwww");
        Host.Frames(5);
        // The click 100 pixels right of the master menu's left part hits the banner; after 3600
        // frames its Reklama component is gone.
        Host.Mouse(Menu.menuMasterLeftWidth + 100, 25);
        string output = Output(() => { Host.Down(0); Host.Up(0); });
        Assert.Contains("OpenURL http", output);
        Host.Frames(3600);
        Assert.Null(Host.Find("Reklama").GetComponent<Reklama>());
    }

    [Fact]
    public void StartIsReportedToTheServer()
    {
        using var server = ServerTests.StartServer(out string dir);
        string output = Output(() => { Host.Start("wwww"); Host.Frames(2); });
        Assert.Contains("statistic: start", output);
    }

    [Fact]
    public void CalculateAreas()
    {
        var calculate = new Calculate();
        Assert.Equal(0.5f, calculate.Area(), 3);
        // A 3-4 right triangle gives 3 × 4 / 2 = 6.
        Assert.Equal(6f, calculate.AreaOfTriangle(Vector3.zero, new Vector3(3, 0, 0), new Vector3(0, 4, 0)), 3);
    }
}
