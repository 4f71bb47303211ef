// Stand-in for the game's server and the CD-key exchange host: a minimal HTTP/1.1 server on 127.0.0.1 that answers
// the game's packets (form field "packet" = code, then the request's fields) from server-data.json, keeping its state
// in memory. The exchange host is reached as an HTTP proxy (absolute URI in the request line).
// Usage: dotnet run --project stubs/GameServer -- PORT [DATAFILE]
using System.Collections.Specialized;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Web;

public static class Server
{
    /// <summary>
    /// Every request received, one line each (uploads are kept here).
    /// </summary>
    public static readonly List<string> log = new List<string>();

    /// <summary>
    /// Serves on the port (0 = a free one) from a background thread; Stop() the returned listener to end it.
    /// </summary>
    public static TcpListener Start(int port, string dataPath)
    {
        JsonObject data = JsonNode.Parse(File.ReadAllText(dataPath)).AsObject();
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Thread thread = new Thread(() => Serve(listener, data));
        thread.IsBackground = true;
        thread.Start();
        return listener;
    }

    static void Serve(TcpListener listener, JsonObject data)
    {
        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (Exception) { return; }

            using (client)
            {
                try { Handle(client.GetStream(), data); }
                catch (Exception e) { Console.WriteLine("[server] bad request: " + e.Message); }
            }
        }
    }

    static void Handle(NetworkStream stream, JsonObject data)
    {
        MemoryStream buffer = new MemoryStream();
        byte[] chunk = new byte[4096];
        string head = null;
        int length = 0;
        while (head == null || buffer.Length < head.Length + 4 + length)
        {
            int n = stream.Read(chunk, 0, chunk.Length);
            if (n == 0) throw new IOException("connection closed");
            buffer.Write(chunk, 0, n);
            string text = Encoding.Latin1.GetString(buffer.GetBuffer(), 0, (int)buffer.Length);
            if (head == null && text.Contains("\r\n\r\n"))
            {
                head = text.Substring(0, text.IndexOf("\r\n\r\n"));
                Match m = Regex.Match(head, @"content-length:\s*(\d+)", RegexOptions.IgnoreCase);
                length = m.Success ? int.Parse(m.Groups[1].Value) : 0;
            }
        }

        string target = head.Split(' ')[1];
        NameValueCollection form = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(buffer.GetBuffer(), head.Length + 4, length));
        string reply = target.EndsWith("/cdkey3/cdkey3/cdkey3in.php") ? ExchangeCode(form["para"], data) : Answer(form, data);
        byte[] body = Encoding.UTF8.GetBytes(reply);
        byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
            + body.Length + "\r\nConnection: close\r\n\r\n");
        stream.Write(header, 0, header.Length);
        stream.Write(body, 0, body.Length);
    }

    /// <summary>
    /// CD-key exchange: the coins of an unused key, "0" for a used or unknown key, "-1" for a bad sign.
    /// </summary>
    static string ExchangeCode(string para, JsonObject data)
    {
        Print("cdkey " + para);
        JsonNode p = JsonNode.Parse(para);
        JsonNode d = p["data"];
        string signed = (string)d["gameID"] + (string)d["channelID"] + (string)d["device"] + (string)d["cdkey"] + (string)data["salt"];
        if (Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(signed))) != (string)p["sign"])
            return "-1";

        JsonNode key = data["cdkeys"][(string)d["cdkey"]];
        if (key == null || (bool)key["used"])
            return "0";

        key["used"] = true;
        return key["coins"].ToString();
    }

    static void Print(string line)
    {
        lock (log) log.Add(line);
        Console.WriteLine("[server] " + line);
    }

    static string Error(int code, string error)
    {
        return new JsonObject { ["errorCode"] = code, ["errorString"] = error }.ToJsonString();
    }

    /// <summary>
    /// One game packet; error codes: 2 = SERVER, 3 = UNKNOWN_USER (typed responses: 1 = NotEnough / Failed).
    /// </summary>
    static string Answer(NameValueCollection f, JsonObject data)
    {
        Print(string.Join(" ", f.AllKeys.Select(k => k + "=" + f[k])));
        JsonObject users = data["users"].AsObject();
        string uid = string.IsNullOrEmpty(f["UserId"]) ? (string)data["defaultUser"] : f["UserId"];
        if (!users.ContainsKey(uid))
            return Error(3, "Unknown user " + uid);

        JsonNode user = users[uid];
        JsonArray mails = data["mails"][uid].AsArray();
        JsonNode mail = mails.FirstOrDefault(m => (string)m["Guid"] == f["Guid"]);
        int packet = int.Parse(f["packet"] ?? "0");
        JsonObject r = new JsonObject { ["errorCode"] = 0 };
        switch (packet)
        {
            case 11: // RequestFriendData: the requested keys of each user
                JsonArray friends = new JsonArray();
                foreach (string id in JsonSerializer.Deserialize<string[]>(f["UserIds"]))
                {
                    if (!users.ContainsKey(id))
                        return Error(3, "Unknown user " + id);
                    JsonObject values = new JsonObject { ["UserId"] = id };
                    foreach (string key in (f["Keys"] ?? "").Split(','))
                        if (users[id][key] != null) values[key] = users[id][key].DeepClone();
                    friends.Add(values);
                }
                r["Friends"] = friends;
                break;
            case 71: // RequestMails
                r["Mails"] = mails.DeepClone();
                break;
            case 73: // UploadMail: the mail's status; 2 hands out its item once
                int status = int.Parse(f["Status"]);
                if (mail == null || (status == 2 && (int)mail["Status"] == 2))
                    return Error(2, "No such mail or already received: " + f["Guid"]);
                if (status == 2)
                {
                    r["ItemId"] = mail["ItemId"].DeepClone();
                    r["ItemCount"] = mail["ItemCount"].DeepClone();
                }
                mail["Status"] = status;
                break;
            case 75: // SendMail: lands in the receiver's box
                if (!users.ContainsKey(f["ReceiverId"]))
                    return Error(3, "Unknown user " + f["ReceiverId"]);
                data["mails"][f["ReceiverId"]].AsArray().Add(new JsonObject { ["Guid"] = Guid.NewGuid().ToString("N"), ["SenderId"] = uid,
                    ["Message"] = f["Message"], ["ItemId"] = "", ["ItemCount"] = 0, ["Status"] = 0 });
                break;
            case 77: // DeleteMail
                if (mail == null)
                    return Error(2, "No such mail: " + f["Guid"]);
                mails.Remove(mail);
                break;
            case 101: // WorldRank: the place of the sent score among the stored ones
                int score = int.Parse(f["MaxScore"]);
                JsonArray scores = data["worldScores"].AsArray();
                r["MaxScore"] = score;
                r["Rank"] = 1 + scores.Count(s => (int)s > score);
                r["Count"] = scores.Count;
                break;
            case 105: // DiamondCount: deducts Count diamonds if the user has them
                int diamonds = (int)user["Diamonds"];
                int count = int.Parse(f["Count"]);
                if (count > diamonds)
                    r["errorCode"] = 1;
                else
                    user["Diamonds"] = diamonds - count;
                break;
            case 111: // GetVersion
                r["Version"] = data["version"].DeepClone();
                break;
            case 501: // UploadLogCount
            case 103: // UploadUseItem
            case 109: // UploadPurchaseStar
                break; // kept in log
            default:
                return Error(2, "Unknown packet " + f["packet"]);
        }
        return r.ToJsonString();
    }
}

static class Program
{
    static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        Server.Start(port, args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "server-data.json"));
        Console.WriteLine("[server] listening on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }
}
