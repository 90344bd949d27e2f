// Простая замена (stand-in) веб-сервера программы, не сам сервер: только чтобы ServerData было с кем говорить.
// HTTP на http://localhost:PORT/ ; параметры - поля формы (POST) или строки запроса (GET):
//   price                      -> текст data/price.txt
//   site      (site)           -> data/sites/<site>.txt, а если такого нет - data/site.txt
//   save      (folder,name,data) -> пишет проект в <projects>/<folder>/<name>, отвечает "ok"
//   list      (folder)         -> имена проектов папки, по одному в строке
//   load      (folder,name)    -> текст проекта
//   statistic (s)              -> печатает статистику, отвечает "ok"
// Запуск: Server [port] [dataDir] [projectsDir]  (порт также из HOUSE_PORT; по умолчанию 8085, data, projects)
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public static class WebServer
{
    /// <summary>Starts listening on http://localhost:port/ and answers in the background until the listener is closed.</summary>
    public static HttpListener Start(int port, string dataDir, string projectsDir)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://localhost:" + port + "/");
        listener.Start();
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }      // закрыт
                Answer(context, dataDir, projectsDir);
            }
        });
        return listener;
    }

    static void Answer(HttpListenerContext context, string dataDir, string projectsDir)
    {
        HttpListenerRequest request = context.Request;
        NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd());
        string Field(string key) => form[key] ?? request.QueryString[key];
        string folder = Path.Combine(projectsDir, Field("folder") ?? "");
        string answer = "ok";
        try
        {
            switch (request.Url.AbsolutePath.Trim('/'))
            {
                case "price":
                    answer = File.ReadAllText(Path.Combine(dataDir, "price.txt"));
                    break;
                case "site":
                    string site = Path.Combine(dataDir, "sites", Field("site") + ".txt");
                    answer = File.ReadAllText(File.Exists(site) ? site : Path.Combine(dataDir, "site.txt"));
                    break;
                case "save":
                    Directory.CreateDirectory(folder);
                    File.WriteAllText(Path.Combine(folder, Field("name")), Field("data"));
                    break;
                case "list":
                    answer = Directory.Exists(folder) ? string.Join("\n", Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n)) : "";
                    break;
                case "load":
                    answer = File.ReadAllText(Path.Combine(folder, Field("name")));
                    break;
                case "statistic":
                    Console.WriteLine("statistic: " + Field("s"));
                    break;
                default:
                    context.Response.StatusCode = 404;
                    answer = "unknown request";
                    break;
            }
        }
        catch (IOException e)
        {
            context.Response.StatusCode = 404;
            answer = e.Message;
        }
        byte[] bytes = Encoding.UTF8.GetBytes(answer);
        context.Response.ContentType = "text/plain; charset=utf-8";
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    public static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("HOUSE_PORT") ?? "8085";
        Start(int.Parse(port), args.Length > 1 ? args[1] : "data", args.Length > 2 ? args[2] : "projects");
        Console.WriteLine("server stand-in on http://localhost:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }
}
