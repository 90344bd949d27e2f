// The start: the host's part that the engine and the web page do for the scripts.
// It builds each scene from its objects, runs frames and clicks the GUI as a user would.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
    // адрес сервера (стенд-ин stubs/server), передается в ServerData.urlServer
    public static string ServerUrl = "http://localhost:8085/";

    /// <summary>
    /// Drops the old scene and the scripts' static state, registers the scenes and loads one.
    /// The page answers "siteName" with site, when one is given.
    /// </summary>
    public static void Start(string scene = "Begin", string site = null)
    {
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        Engine.Reset();
        if (statics == null)
            statics = typeof(Main).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => Copy(f.GetValue(null)));
        foreach (var field in statics) field.Key.SetValue(null, Copy(field.Value));
        ServerData.urlServer = ServerUrl;
        Engine.Page = (function, args) =>
        {
            if (function == "siteName" && site != null)
                foreach (var go in Engine.Objects.Where(go => go.GetComponent<ReadSiteName>() || go.GetComponent<ReadFromWWW>()).ToList())
                    go.SendMessage("MyFunction", site);
        };
        Engine.Scenes["Begin"] = SceneBegin;
        Engine.Scenes["wwww"] = SceneMain;
        Engine.Scenes["AnimCreate"] = SceneAnimCreate;
        Engine.Scenes["MeshTutor"] = SceneMeshTutor;
        Engine.Scenes["training"] = () => Add<training>("training");
        Engine.Scenes["Work"] = () => Add<Work>("Work");
        Engine.Scenes["ReadFromWWW"] = () => Add<ReadFromWWW>("ReadFromWWW");
        Engine.LoadScene(scene);
    }

    // начальные значения статических полей скриптов: каждый Start возвращает их
    static Dictionary<FieldInfo, object> statics;

    static object Copy(object value)
    {
        if (value is System.Array array) return array.Clone();
        if (value is System.Collections.ArrayList list) return new System.Collections.ArrayList(list);
        return value;
    }

    public static void Frames(int n) { Engine.Frames(n); }
    public static void Mouse(float x, float y) { Engine.MousePosition = new Vector3(x, y, 0); }
    public static void Down(int b) { Engine.SetButton(b, true); Engine.Frame(); }
    public static void Up(int b) { Engine.SetButton(b, false); Engine.Frame(); }
    public static void Scroll(float v) { Engine.Scroll(v); Engine.Frame(); }
    public static void Type(string text) { Engine.Type(text); Engine.Frame(); }
    public static List<(string Text, Rect Rect)> Screen() { return Engine.Drawn.ToList(); }
    public static GameObject Find(string name) { return Engine.Objects.FirstOrDefault(go => go.name == name); }

    /// <summary>
    /// Clicks the button or toggle that the last frame drew with this text: the mouse goes to
    /// its centre for a frame, then one frame with the left button down, one with it up.
    /// </summary>
    public static bool Press(string text)
    {
        var drawn = Engine.Drawn.Where(d => d.Text == text).ToList();
        if (drawn.Count == 0) return false;
        Rect r = drawn[drawn.Count - 1].Rect;
        Mouse(r.x + r.width / 2, UnityEngine.Screen.height - (r.y + r.height / 2));
        Engine.Frame();
        Down(0);
        Up(0);
        return true;
    }

    static T Add<T>(string name) where T : MonoBehaviour { return new GameObject(name).AddComponent<T>(); }

    static GameObject Prefab<T>(string name) where T : MonoBehaviour
    {
        GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
        go.name = name;
        go.AddComponent<T>();
        Engine.Prefab(go);
        return go;
    }

    static Camera MakeCamera()
    {
        GameObject go = new GameObject("Camera");
        go.transform.position = new Vector3(0, 10, -10);
        go.transform.LookAt(Vector3.zero);
        return go.AddComponent<Camera>();
    }

    static GameObject Cube(string name, int layer, Vector3 position, Vector3 scale)
    {
        GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
        go.name = name;
        go.layer = layer;
        go.transform.position = position;
        go.transform.localScale = scale;
        return go;
    }

    static void SceneBegin()
    {
        MakeCamera();
        Add<Begin>("Begin").tex = new Texture2D(1, 1);
    }

    /// <summary>
    /// The main scene: Main with its prefabs, the camera, the menus and the other scripts, the
    /// pointer, the plate background and the ground.
    /// </summary>
    static void SceneMain()
    {
        Main main = Add<Main>("Main");
        main.BlockWall = Prefab<Block>("BlockWall");
        main.BlockWindow = Prefab<Element>("BlockWindow");
        main.BlockDoor = Prefab<Element>("BlockDoor");
        main.BlockPlate = Prefab<Plate>("BlockPlate");
        MakeCamera().gameObject.AddComponent<Camera1>();
        Add<Menu>("Menu");
        Add<Calculate>("Calculate");
        Help help = Add<Help>("Help");
        help.texHelper = new Texture2D(1, 1);
        help.gsHelp = new GUIStyle();
        help.gsNoBg = new GUIStyle();
        Reklama reklama = Add<Reklama>("Reklama");
        reklama.gsNone = new GUIStyle();
        reklama.texBannerAutomate = new Texture2D(1, 1);
        reklama.texBannerShkaf = new Texture2D(1, 1);
        reklama.texBannerRobot = new Texture2D(1, 1);
        reklama.texBannerTelefon = new Texture2D(1, 1);
        Add<ServerData>("ServerData");
        Add<Roof>("Roof");
        Add<Marker>("Marker");
        Add<ReadSiteName>("ReadSiteName");
        Add<Unity3dVC>("Unity3dVC");
        Cube("Pointer", Main.layerPointer, Vector3.zero, Vector3.one).AddComponent<Pointer>().gsCalc = new GUIStyle();
        Cube("PlateFon", 0, Vector3.zero, new Vector3(200, 0.001f, 200)).AddComponent<PlateFon>();
        Cube("Ground", Main.layerFon, new Vector3(0, -0.005f, 0), new Vector3(200, 0.01f, 200));
    }

    // кирпич кладки - размер vecShBlock из AnimCreate
    static void SceneAnimCreate()
    {
        MakeCamera();
        GameObject brick = Prefab<ShBlock>("ShBlock");
        brick.transform.localScale = new Vector3(0.4f, 0.2f, 0.2f);
        Add<AnimCreate>("AnimCreate").gShBlock = brick;
    }

    static void SceneMeshTutor()
    {
        MakeCamera();
        GameObject ground = Cube("Ground", 0, Vector3.zero, new Vector3(20, 0.01f, 20));
        MeshTutor tutor = ground.AddComponent<MeshTutor>();
        tutor.matWall = new Material(Shader.Find("Diffuse"));
        tutor.prefabRoad = new GameObject("Road");
        tutor.prefabRoad.AddComponent<MeshFilter>();
        tutor.prefabRoad.AddComponent<MeshRenderer>();
        Engine.Prefab(tutor.prefabRoad);
    }
}
