// Stand-in for the game's server: a small HTTP server on 127.0.0.1 and localhost. POST gameSetting answers the
// game_setting of game_setting.json beside it with the time now; POST cash and uploadInfo answer
// code 0; GET head.png is a blank PNG. Start: dotnet run --project stubs/GameServer -- PORT
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public class GameServer
{
    static readonly byte[] blankPng = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
    readonly HttpListener listener = new HttpListener();

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        Start(port);
        Console.WriteLine("game server on http://127.0.0.1:" + port + "/");
        Task.Delay(-1).Wait();
    }

    public static GameServer Start(int port)
    {
        GameServer server = new GameServer();
        server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.listener.Prefixes.Add("http://localhost:" + port + "/");
        server.listener.Start();
        Task.Run(server.Serve);
        return server;
    }

    public void Stop() { listener.Close(); }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            Answer(ctx);
        }
    }

    void Answer(HttpListenerContext ctx)
    {
        string path = ctx.Request.Url.AbsolutePath.Trim('/');
        string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
        Console.WriteLine("[server] " + ctx.Request.HttpMethod + " " + path + " " + body);
        byte[] answer;
        if (path == "head.png")
        {
            ctx.Response.ContentType = "image/png";
            answer = blankPng;
        }
        else if (path == "gameSetting")
        {
            JsonObject data = new JsonObject
            {
                ["game_setting"] = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "game_setting.json"))),
                ["timestemp"] = DateTimeOffset.Now.ToUnixTimeMilliseconds()
            };
            answer = Encoding.UTF8.GetBytes(new JsonObject { ["code"] = 0, ["data"] = data }.ToJsonString());
        }
        else if (path == "cash" || path == "uploadInfo")
        {
            answer = Encoding.UTF8.GetBytes("{\"code\":0}");
        }
        else
        {
            ctx.Response.StatusCode = 404;
            answer = new byte[0];
        }
        ctx.Response.OutputStream.Write(answer, 0, answer.Length);
        ctx.Response.Close();
    }
}
