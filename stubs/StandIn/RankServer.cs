// Stand-in for the game's rank server (http://rank-server.example:8600, reached as an HTTP proxy on 127.0.0.1): keeps posted scores in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;

namespace StandIn
{
    /// <summary>/users/addrank (POST form username, nickname, score, level, extra) keeps each username's best score;
    /// /users/getrank (GET username, limit) lists the rows by score (ties: the earlier first) with the asker's rank and row.
    /// Requests may name the full URL (proxy form). One request a connection.</summary>
    public sealed class RankServer
    {
        sealed class Row
        {
            public int id { get; set; }
            public string username { get; set; }
            public string nickname { get; set; }
            public int score { get; set; }
            public int level { get; set; }
            public string extra { get; set; }
            public int create_time { get; set; }
        }

        static readonly JsonSerializerOptions Relaxed = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        readonly TcpListener listener;
        readonly List<Row> rows = new List<Row>();

        public int Port { get; }

        /// <param name="port">0 binds any free port; read the bound one from Port.</param>
        public RankServer(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            _ = AcceptLoop();
        }

        public void Stop()
        {
            listener.Stop();
        }

        async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (ObjectDisposedException) { return; }
                catch (SocketException) { return; }
                _ = Serve(client);
            }
        }

        async Task Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    // Form bodies are percent-encoded ASCII, so Content-Length counts characters too.
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    string[] start = (await reader.ReadLineAsync() ?? "").Split(' ');
                    int length = 0;
                    string line;
                    while (!string.IsNullOrEmpty(line = await reader.ReadLineAsync()))
                    {
                        if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        {
                            length = int.Parse(line.Substring(15).Trim());
                        }
                    }
                    char[] body = new char[length];
                    for (int n = 0; n < length;)
                    {
                        int got = await reader.ReadAsync(body, n, length - n);
                        if (got == 0) break;
                        n += got;
                    }
                    string target = start.Length > 1 ? start[1] : "/";
                    if (target.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                    {
                        target = new Uri(target).PathAndQuery;
                    }
                    int q = target.IndexOf('?');
                    string path = q < 0 ? target : target.Substring(0, q);
                    string reply = Answer(path, Form(start[0] == "POST" ? new string(body) : q < 0 ? "" : target.Substring(q + 1)));
                    byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "not found");
                    string head = (reply != null ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found")
                        + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
                    await stream.WriteAsync(Encoding.ASCII.GetBytes(head));
                    await stream.WriteAsync(bytes);
                }
                catch (IOException) { }
            }
        }

        static Dictionary<string, string> Form(string s)
        {
            var form = new Dictionary<string, string>();
            foreach (string pair in s.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=', 2);
                form[Uri.UnescapeDataString(kv[0].Replace('+', ' '))] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
            }
            return form;
        }

        string Answer(string path, Dictionary<string, string> form)
        {
            string username = form.GetValueOrDefault("username", "");
            lock (rows)
            {
                if (path == "/users/addrank")
                {
                    int score = int.Parse(form["score"]);
                    Row row = rows.Find(r => r.username == username);
                    if (row == null)
                    {
                        rows.Add(row = new Row { id = rows.Count + 1, username = username, score = int.MinValue });
                    }
                    row.nickname = form.GetValueOrDefault("nickname", "");
                    if (score > row.score)
                    {
                        row.score = score;
                        row.level = int.Parse(form.GetValueOrDefault("level", "0"));
                        // extra is kept as JSON text, as the game strips its quotes when reading it back.
                        row.extra = JsonSerializer.Serialize(form.GetValueOrDefault("extra", ""), Relaxed);
                        row.create_time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    }
                    return JsonSerializer.Serialize(new { error = "0", msg = "OK" });
                }
                if (path == "/users/getrank")
                {
                    List<Row> ranked = rows.OrderByDescending(r => r.score).ThenBy(r => r.id).ToList();
                    int mine = ranked.FindIndex(r => r.username == username);
                    int limit = int.Parse(form.GetValueOrDefault("limit", "100"));
                    return JsonSerializer.Serialize(new { myrank = mine + 1, mydata = mine < 0 ? null : ranked[mine], rank = ranked.Take(limit) });
                }
                return null;
            }
        }
    }
}
