// Stand-in for the app's backend (the functions host named in Cyvirex.Constants.Azure, reached by
// HttpService and InAppPurchaseService) and for the public currency-rate service that
// CurrencyConverterService asks. Written from those callers; it keeps what it is sent in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace Stubs.Server
{
    public sealed class StandInServer : IDisposable
    {
        static readonly string[] PostEndpoints = { "PostStartData", "PostEventData", "PostFeedbackData", "RegisterCrash", "BuyIAPForUser" };

        readonly HttpListener _listener = new HttpListener();
        readonly object _lock = new object();
        readonly List<string> _requests = new List<string>();
        readonly Dictionary<string, JsonArray> _stored = PostEndpoints.ToDictionary(e => e, e => new JsonArray());
        readonly Dictionary<string, decimal> _rates;
        readonly string _date;

        public Uri BaseAddress { get; }

        public IReadOnlyList<string> Requests { get { lock (_lock) return _requests.ToArray(); } }

        /// <summary>Where each request is printed, as "server: " and its line.</summary>
        public Action<string> Output { get; set; } = Console.WriteLine;

        StandInServer(int port)
        {
            // rates.json: units of each currency per one unit of the base, as of its date.
            using var table = JsonDocument.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(StandInServer).Assembly.Location), "rates.json")));
            _date = table.RootElement.GetProperty("date").GetString();
            _rates = table.RootElement.GetProperty("rates").Deserialize<Dictionary<string, decimal>>();
            BaseAddress = new Uri($"http://127.0.0.1:{port}/");
            _listener.Prefixes.Add(BaseAddress.ToString());
            _listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "StandInServer" }.Start();
        }

        public static StandInServer Start(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            return new StandInServer(port);
        }

        public static void Main(string[] args)
        {
            using var server = Start(args.Length > 0 ? int.Parse(args[0]) : 0);
            Console.WriteLine("listening on " + server.BaseAddress);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Dispose() => _listener.Close();

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; } // closed

                try { Handle(context); }
                catch (Exception e) { Output("server: " + e.Message); } // the client went away
            }
        }

        void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            var line = request.HttpMethod + " " + request.RawUrl + (body.Length > 0 ? " " + body : "");
            lock (_lock) _requests.Add(line);
            Output("server: " + line);

            int status;
            string answer;
            try { (status, answer) = Answer(request.HttpMethod, request.Url.AbsolutePath, request.QueryString, body); }
            catch (Exception e) { Output("server: " + e.Message); (status, answer) = (500, ""); }
            var bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes);
            context.Response.Close();
        }

        (int, string) Answer(string method, string path, NameValueCollection query, string body)
        {
            var parts = path.Trim('/').Split('/');

            // Currency rates: {from}/{to}.min.json, lower-case codes, below whatever root the client uses.
            if (method == "GET" && parts.Length >= 2 && parts[^1].EndsWith(".min.json"))
                return Rate(parts[^2], parts[^1][..^".min.json".Length]);

            if (parts.Length != 2 || parts[0] != "api")
                return (404, "");

            lock (_lock)
            {
                var purchases = _stored["BuyIAPForUser"];
                bool OfAccount(JsonNode p) => p?["obfuscatedAccountId"]?.ToString() == query["obfuscatedAccountId"];

                switch (method, parts[1])
                {
                    case ("GET", "GetPurchasedIAPsForUser"):
                        return (200, new JsonArray(purchases.Where(OfAccount).Select(p => p.DeepClone()).ToArray()).ToJsonString());
                    case ("DELETE", "ConsumeIAPForUser"):
                        var purchase = purchases.FirstOrDefault(p => OfAccount(p)
                            && p["productId"]?.ToString() == query["productId"]
                            && p["isConsumed"]?.GetValue<bool>() != true);
                        if (purchase == null)
                            return (404, "");
                        purchase["isConsumed"] = true;
                        return (200, "");
                    case ("POST", var name) when _stored.ContainsKey(name):
                        _stored[name].Add(JsonNode.Parse(body));
                        return (200, "");
                    case ("GET", var name) when _stored.ContainsKey(name):
                        return (200, _stored[name].ToJsonString());
                }
            }
            return (404, "");
        }

        (int, string) Rate(string from, string to)
        {
            if (!_rates.TryGetValue(from, out var fromRate) || !_rates.TryGetValue(to, out var toRate))
                return (404, "");
            return (200, new JsonObject { ["date"] = _date, [to] = toRate / fromRate }.ToJsonString());
        }
    }
}
