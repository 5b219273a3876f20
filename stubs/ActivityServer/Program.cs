// Stands in for the game's activity server (activity.example:9448: /act/award.php and /complain/index.php) that ActivityOnlineCtl posts to.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;

public static class ActivityServer
{
    static readonly Dictionary<string, string> codes = new Dictionary<string, string>();      // exchange code -> "id,count|id,count"
    static readonly HashSet<string> usedCodes = new HashSet<string>();
    static readonly Random random = new Random();
    static int[] weights;                                                                     // --weights w1,...,w8: the lottery's weights, else random

    public static int Main(string[] args)
    {
        int port = 9448;
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            else if (args[i] == "--weights") weights = Array.ConvertAll(args[i + 1].Split(','), int.Parse);

        LoadCodes(Path.Combine(AppContext.BaseDirectory, "codes.txt"));

        HttpListener listener = new HttpListener();
        string prefix = "http://*:" + port + "/";
        listener.Prefixes.Add(prefix);
        listener.Start();
        Console.WriteLine("ActivityServer listening on " + prefix);
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            try { Handle(ctx); }
            catch (Exception e) { Console.Error.WriteLine(e); ctx.Response.StatusCode = 500; ctx.Response.Close(); }
        }
    }

    static void LoadCodes(string path)
    {
        if (!File.Exists(path)) return;
        foreach (string raw in File.ReadAllLines(path))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            string[] parts = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 2) codes[parts[0]] = parts[1].Trim();
        }
    }

    static void Handle(HttpListenerContext ctx)
    {
        HttpListenerRequest req = ctx.Request;
        string text;
        using (StreamReader reader = new StreamReader(req.InputStream, Encoding.UTF8)) text = reader.ReadToEnd();
        Dictionary<string, string> body = ParseBody(text);
        string path = req.Url.AbsolutePath;
        string act = req.QueryString["act"];
        Console.Error.WriteLine(req.HttpMethod + " " + req.Url + " " + text);

        object answer = null;
        if (path == "/complain/index.php") answer = new Dictionary<string, object>(); // the game ignores the answer to a complaint
        else if (path == "/act/award.php")
        {
            switch (act)
            {
                case "status": answer = new Dictionary<string, object> { ["ActivityEnabled"] = true }; break;
                case "click": answer = Click(); break;
                case "getAward": answer = GetAward(body); break;
                case "exchange": answer = Exchange(body); break;
                case "getCode": answer = GetCode(body); break;
            }
        }
        HttpListenerResponse res = ctx.Response;
        if (answer == null)
        {
            res.StatusCode = 404;
            res.Close();
            return;
        }
        byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
        res.ContentType = "application/json; charset=utf-8";
        res.ContentLength64 = bytes.Length;
        res.OutputStream.Write(bytes, 0, bytes.Length);
        res.Close();
    }

    // The game sends a flat object of strings (AwardID as a number); a body that isn't one reads as empty.
    static Dictionary<string, string> ParseBody(string text)
    {
        Dictionary<string, string> body = new Dictionary<string, string>();
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(text))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) return body;
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    body[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
            }
        }
        catch (JsonException) { }
        return body;
    }

    static string Get(Dictionary<string, string> body, string key)
    {
        string v;
        return body.TryGetValue(key, out v) && v != null ? v : string.Empty;
    }

    // The lottery is allowed (ActivityGamePanel forbids it only for UserEnabled == 1); eight weights for the eight prizes.
    static object Click()
    {
        int[] probability = weights;
        if (probability == null)
        {
            probability = new int[8];
            for (int i = 0; i < 8; i++) probability[i] = random.Next(1, 21);
        }
        return new Dictionary<string, object> { ["UserEnabled"] = 0, ["Probability"] = probability };
    }

    static object GetAward(Dictionary<string, string> body)
    {
        int id;
        bool ok = int.TryParse(Get(body, "AwardID"), out id) && id >= 1 && id <= 8;
        return new Dictionary<string, object> { ["SaveSuccessful"] = ok };
    }

    static object Exchange(Dictionary<string, string> body)
    {
        string phone = Get(body, "PhoneNum"), name = Get(body, "UserName"), address = Get(body, "Address");
        bool ok = phone.Trim().Length > 0 && name.Trim().Length > 0 && address.Trim().Length > 0;
        string prize = ok ? "Award " + Get(body, "AwardID") + " to " + name + ", " + address + ", " + phone : string.Empty;
        return new Dictionary<string, object> { ["Successful"] = ok, ["AwardPrize"] = prize, ["isGoods"] = ok ? 1 : 0 };
    }

    static object GetCode(Dictionary<string, string> body)
    {
        string code = Get(body, "awardCode").Trim();
        string items;
        if (code.Length > 0 && codes.TryGetValue(code, out items) && usedCodes.Add(code))
            return new Dictionary<string, object> { ["status"] = "1", ["code"] = items };
        return new Dictionary<string, object> { ["status"] = "0", ["code"] = string.Empty };
    }
}
