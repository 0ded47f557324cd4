// Stand-in for the remote-settings server (the "Phoenix" API): a plain HTTP server on 127.0.0.1
// that answers {"status":true,"message":"","data":[{"keyword":...,"value":...}]} from a JSON file.
// The file is one object of keyword -> value (a value that is not a string is sent as its JSON
// text); the keywords under "crosspromo" are answered on the /crosspromo path instead. The /geo
// path stands in for the geo lookup service: it answers the file's "geo" object, or {} without one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace SettingsServer
{
    public sealed class SettingsServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string file;

        /// <summary>Requests answered so far, by path.</summary>
        public readonly List<string> Requests = new List<string>();

        /// <summary>Base address, ending in "/": the main settings answer at Url + "main".</summary>
        public string Url { get; }

        public SettingsServer(string settingsFile)
        {
            file = settingsFile;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                string path = context.Request.Url.AbsolutePath.Trim('/');
                lock (Requests) Requests.Add(path);
                byte[] body = Encoding.UTF8.GetBytes(path == "geo" ? Geo() : Answer(path == "crosspromo"));
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        string Answer(bool crossPromo)
        {
            using (var doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                IEnumerable<JsonProperty> props = doc.RootElement.EnumerateObject();
                if (crossPromo)
                    props = doc.RootElement.TryGetProperty("crosspromo", out JsonElement cp) ? cp.EnumerateObject() : Enumerable.Empty<JsonProperty>();
                else
                    props = props.Where(p => p.Name != "crosspromo" && p.Name != "geo");
                var data = props.Select(p => new Dictionary<string, string>
                {
                    ["keyword"] = p.Name,
                    ["value"] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText()
                }).ToList();
                return JsonSerializer.Serialize(new Dictionary<string, object> { ["status"] = true, ["message"] = "", ["data"] = data });
            }
        }

        string Geo()
        {
            using (var doc = JsonDocument.Parse(File.ReadAllText(file)))
                return doc.RootElement.TryGetProperty("geo", out JsonElement geo) ? geo.GetRawText() : "{}";
        }

        public void Dispose() { listener.Close(); }
    }
}
