// Stand-in for the two web services that AdSetting asks (the ad-settings service and the region
// lookup). A plain HTTP server on loopback: /api/adsetting answers with the settings in
// adsetting.json, read anew for each request; /iplookup/iplookup.php answers with the country,
// province and city that regions.txt gives for the caller's address. Point the game at it with
// STANDIN_WWW_HOST=127.0.0.1:<port>.
// Usage: dotnet run --project stubs/AdServer [-- <port> [<settings file> [<regions file>]]]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class AdServer
{
    public static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        string dir = AppContext.BaseDirectory;
        string settings = args.Length > 1 ? args[1] : Path.Combine(dir, "adsetting.json");
        string regions = args.Length > 2 ? args[2] : Path.Combine(dir, "regions.txt");
        Start(port, settings, regions);
        Console.WriteLine("listening on 127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }

    /// <summary>Starts serving on 127.0.0.1:port in the background; stop it with Stop().</summary>
    public static HttpListener Start(int port, string settingsFile, string regionsFile)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(context, settingsFile, regionsFile); }
                catch (Exception e) { Console.Error.WriteLine(e); }
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Answer(HttpListenerContext context, string settingsFile, string regionsFile)
    {
        string path = context.Request.Url.AbsolutePath;
        string body = null;
        if (path == "/api/adsetting") body = File.ReadAllText(settingsFile);
        else if (path == "/iplookup/iplookup.php") body = Region(context.Request.RemoteEndPoint.Address.ToString(), regionsFile);
        HttpListenerResponse response = context.Response;
        response.StatusCode = body == null ? 404 : 200;
        response.ContentType = "application/json; charset=utf-8";
        byte[] bytes = Encoding.UTF8.GetBytes(body ?? "{}");
        response.OutputStream.Write(bytes, 0, bytes.Length);
        response.Close();
    }

    /// <summary>Each line of the table: an address (or * for any other), country, province, city.</summary>
    static string Region(string address, string regionsFile)
    {
        List<string[]> rows = File.ReadAllLines(regionsFile)
            .Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#"))
            .Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)).Where(r => r.Length == 4).ToList();
        string[] row = rows.FirstOrDefault(r => r[0] == address) ?? rows.FirstOrDefault(r => r[0] == "*");
        if (row == null) return null;
        return JsonSerializer.Serialize(new Dictionary<string, string> { { "country", row[1] }, { "province", row[2] }, { "city", row[3] } });
    }
}
