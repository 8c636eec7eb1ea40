// Stand-in for the web leaderboard service at HighScore.webURL, which can't be reached from here:
// a small HTTP server on 127.0.0.1 that keeps its entries while it runs and serves the paths the
// game calls. The game reaches it as its HTTP proxy (http_proxy), so the request line carries the
// service's own address, whose path is read here:
//   CODE/add/NAME/SCORE and CODE/add-pipe/NAME/SCORE add an entry or raise its score;
//   CODE/pipe/ answers one "name|score" line an entry, best first, as add-pipe does too.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class LeaderboardServer : IDisposable
{
    readonly TcpListener listener;
    readonly Dictionary<string, int> scores = new Dictionary<string, int>();

    public LeaderboardServer(int port = 0)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(Serve);
    }

    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    public static void Main(string[] args)
    {
        using var server = new LeaderboardServer(args.Length > 0 ? int.Parse(args[0]) : 8765);
        Console.WriteLine("leaderboard stand-in on 127.0.0.1:" + server.Port);
        System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
    }

    async Task Serve()
    {
        while (true)
        {
            TcpClient client;
            try { client = await listener.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => Answer(client));
        }
    }

    void Answer(TcpClient client)
    {
        using (client)
        using (var stream = client.GetStream())
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            string requestLine = reader.ReadLine() ?? "";
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            string target = requestLine.Split(' ').Skip(1).FirstOrDefault() ?? "/";
            if (Uri.TryCreate(target, UriKind.Absolute, out var absolute)) target = absolute.AbsolutePath;
            var (status, body) = Handle(target.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(WebUtility.UrlDecode).ToArray());
            byte[] content = Encoding.UTF8.GetBytes(body);
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head);
            stream.Write(content);
        }
    }

    /// <summary>Path parts after the code: add|add-pipe NAME SCORE, or pipe.</summary>
    (string status, string body) Handle(string[] path)
    {
        int verb = Array.FindIndex(path, p => p == "add" || p == "add-pipe" || p == "pipe");
        if (verb < 0) return ("404 Not Found", "ERROR: unknown request");
        if (path[verb] == "pipe") return ("200 OK", List());
        if (path.Length < verb + 3 || !int.TryParse(path[verb + 2], out int score)) return ("400 Bad Request", "ERROR: the score is not a number");
        lock (scores) scores[path[verb + 1]] = Math.Max(score, scores.TryGetValue(path[verb + 1], out int old) ? old : int.MinValue);
        return ("200 OK", path[verb] == "add" ? "OK" : List());
    }

    string List()
    {
        lock (scores) return string.Concat(scores.OrderByDescending(e => e.Value).Select(e => e.Key + "|" + e.Value + "\n"));
    }

    public void Dispose() => listener.Stop();
}
