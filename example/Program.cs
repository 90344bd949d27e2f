// The start: a console program that does the host's part. Commands on standard input, one a line:
// frames N | mouse X Y | down B | up B | scroll V | press TEXT | type TEXT (\b is Backspace) | screen | quit
// Usage: Example [scene] [site] [--server=URL]   (the server address also from HOUSE_SERVER)
using System;
using System.Linq;

public static class Program
{
    public static void Main(string[] args)
    {
        string[] plain = args.Where(a => !a.StartsWith("--")).ToArray();
        string server = args.Where(a => a.StartsWith("--server=")).Select(a => a.Substring(9)).FirstOrDefault()
                        ?? Environment.GetEnvironmentVariable("HOUSE_SERVER");
        if (server != null) Host.ServerUrl = server;
        Host.Start(plain.Length > 0 ? plain[0] : "Begin", plain.Length > 1 ? plain[1] : null);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(' ');
            string rest = line.Trim().Length > w[0].Length ? line.Trim().Substring(w[0].Length + 1) : "";
            switch (w[0])
            {
                case "frames": Host.Frames(int.Parse(w[1])); break;
                case "mouse": Host.Mouse(float.Parse(w[1]), float.Parse(w[2])); break;
                case "down": Host.Down(int.Parse(w[1])); break;
                case "up": Host.Up(int.Parse(w[1])); break;
                case "scroll": Host.Scroll(float.Parse(w[1])); break;
                case "type": Host.Type(rest.Replace("\\b", "\b")); break;
                case "press": if (!Host.Press(rest)) Console.WriteLine("no button: " + rest); break;
                case "screen":
                    foreach (var d in Host.Screen())
                        Console.WriteLine("[" + d.Rect.x + "," + d.Rect.y + "," + d.Rect.width + "," + d.Rect.height + "] " + d.Text);
                    break;
                case "quit": return;
                case "": break;
                default: Console.WriteLine("unknown command: " + w[0]); break;
            }
        }
    }
}
