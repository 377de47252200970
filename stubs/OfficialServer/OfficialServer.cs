// Stand-in for the WeChat official-account server XCOfficialPanel posts to (gongzhonghao/link.php,
// erweima.php, check.php): a plain HTTP server on 127.0.0.1. erweima.php answers
// {"imgUrl": "<server>/code.png"}, a blank PNG it serves; check.php answers {"Result": N} with
// the Result it was started with (1001, followed, by default); link.php answers empty.
// Start: dotnet run --project stubs/OfficialServer [-- RESULT [PORT]] (port 8555 by default).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class OfficialServer
{
    static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");
    readonly HttpListener listener = new HttpListener();
    public readonly string Url;
    // Settings: what check.php answers and the image erweima.php names.
    public int Result;
    public string ImgUrl;
    // Each request received: "path body".
    public readonly List<string> Received = new List<string>();

    // Port 0 takes a free port.
    public OfficialServer(int port = 8555, int result = 1001)
    {
        if (port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        Url = "http://127.0.0.1:" + port;
        ImgUrl = Url + "/code.png";
        Result = result;
        listener.Prefixes.Add(Url + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop() => listener.Close();

    void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            string path = context.Request.Url.AbsolutePath;
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            lock (Received) Received.Add(path + " " + body);
            Console.WriteLine("server> " + context.Request.HttpMethod + " " + path + " " + body);
            string text = path == "/gongzhonghao/erweima.php" ? "{\"imgUrl\": \"" + ImgUrl + "\"}"
                : path == "/gongzhonghao/check.php" ? "{\"Result\": " + Result + "}"
                : path == "/gongzhonghao/link.php" || path == "/code.png" ? "" : null;
            byte[] answer = path == "/code.png" ? BlankPng : Encoding.UTF8.GetBytes(text ?? "");
            if (text == null) context.Response.StatusCode = 404;
            context.Response.ContentType = path == "/code.png" ? "image/png" : "application/json";
            context.Response.OutputStream.Write(answer);
            context.Response.Close();
        }
    }

    public static void Main(string[] args)
    {
        var server = new OfficialServer(args.Length > 1 ? int.Parse(args[1]) : 8555, args.Length > 0 ? int.Parse(args[0]) : 1001);
        Console.WriteLine("official-account server at " + server.Url + ", check.php answers Result " + server.Result);
        Thread.Sleep(Timeout.Infinite);
    }
}
