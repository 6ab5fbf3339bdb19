// Stand-in for the game's web server (version check, notice and bundle CDN, accounts, pay, e-mail binding) on 127.0.0.1: it answers from its settings and a small in-memory account store.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace GameServer
{
    public class WebServer : IDisposable
    {
        public class Account { public string Name, Password, Key, Email; public int UserId, PlayerId; }
        public class Server { public int ServerID; public string Host = "127.0.0.1"; public int Port; public string ServerName; }

        // The version check's answer: the newest app version, the one only recommended, where a new app is, the resource and notice versions.
        public string NewestVersion = "000100", RecommendedVersion = "000099", NewUrl = "https://store.example/navalwars";
        public string ResourceVersion = "version2", AnnounceVersion = "1";
        public string Notice = "Welcome, Commander!";
        /// <summary>The CDN's bundles by name (a bundle is a zip, see UnityEngine.AssetBundle).</summary>
        public readonly Dictionary<string, byte[]> Bundles = new Dictionary<string, byte[]>();
        /// <summary>The game servers the login hands out.</summary>
        public readonly List<Server> Servers = new List<Server>();
        public readonly List<Account> Accounts = new List<Account>();
        /// <summary>Told the player id of an account whose e-mail was bound (the game server's bind activity).</summary>
        public Action<int> EmailBound;

        readonly HttpListener m_Listener = new HttpListener();
        readonly object m_Lock = new object();
        public string Url { get; }
        /// <summary>The CDN addresses the version check gives (two, as the game can switch between them).</summary>
        public string CdnUrl { get { return Url + "/cdn/"; } }
        public string CdnUrl2 { get { return Url + "/cdn2/"; } }

        public WebServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port;
            m_Listener.Prefixes.Add(Url + "/");
            m_Listener.Start();
            System.Threading.Tasks.Task.Run(Serve);
        }

        /// <summary>Zips a folder into a bundle, one entry per file, the same bytes for the same files.</summary>
        public static byte[] Zip(string folder)
        {
            var data = new MemoryStream();
            using (var zip = new ZipArchive(data, ZipArchiveMode.Create, true))
                foreach (string file in Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal))
                {
                    ZipArchiveEntry e = zip.CreateEntry(Path.GetFileName(file));
                    e.LastWriteTime = new DateTimeOffset(2017, 6, 1, 0, 0, 0, TimeSpan.Zero);
                    using (Stream s = e.Open()) { byte[] b = File.ReadAllBytes(file); s.Write(b, 0, b.Length); }
                }
            return data.ToArray();
        }

        async System.Threading.Tasks.Task Serve()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext c;
                try { c = await m_Listener.GetContextAsync(); }
                catch (Exception) { return; }
                byte[] body;
                int status = 200;
                try
                {
                    Dictionary<string, string> form = Form(c.Request);
                    lock (m_Lock) body = Answer(c.Request.Url.AbsolutePath, form);
                    if (body == null) { status = 404; body = Encoding.UTF8.GetBytes("not found"); }
                }
                catch (Exception e) { status = 500; body = Encoding.UTF8.GetBytes(e.Message); }
                c.Response.StatusCode = status;
                c.Response.ContentLength64 = body.Length;
                try { c.Response.OutputStream.Write(body, 0, body.Length); c.Response.Close(); }
                catch (Exception) { }
            }
        }

        static Dictionary<string, string> Form(HttpListenerRequest r)
        {
            var form = new Dictionary<string, string>();
            if (!r.HasEntityBody) return form;
            string text = new StreamReader(r.InputStream, Encoding.UTF8).ReadToEnd();
            foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                form[WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq))] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return form;
        }

        static byte[] Json(object o) { return JsonSerializer.SerializeToUtf8Bytes(o); }
        static string Md5(byte[] b) { return Convert.ToHexString(MD5.HashData(b)).ToLowerInvariant(); }

        byte[] Answer(string path, Dictionary<string, string> f)
        {
            string Get(string k) { return f.TryGetValue(k, out string v) ? v : null; }
            switch (path)
            {
                case "/verControl/getVersionInfo":
                    if (Get("gameId") != "31065" || string.IsNullOrEmpty(Get("gameVersion"))) return Json(new { ret = -1 });
                    return Json(new
                    {
                        ret = 0,
                        gameVersionInfo = new { resourceVer = ResourceVersion, announceVer = AnnounceVersion, resUrl = CdnUrl + "," + CdnUrl2 },
                        upgradeInfo = new { newestVer = NewestVersion, recomUpdateVer = RecommendedVersion, newUrl = NewUrl },
                    });
                case "/account/register":
                case "/account/login":
                    {
                        string name = Get("account") ?? "", password = Get("password") ?? "";
                        Account a = Accounts.Find(x => x.Name == name);
                        if (name.Length == 0 || password.Length == 0) return Json(new { code = -101001 });
                        if (path == "/account/register")
                        {
                            if (a != null) return Json(new { code = -101010 });
                            a = new Account { Name = name, Password = password, UserId = 10001 + Accounts.Count, PlayerId = 20001 + Accounts.Count };
                            Accounts.Add(a);
                        }
                        else if (a == null || a.Password != password) return Json(new { code = -101011 });
                        a.Key = Guid.NewGuid().ToString("N");
                        return Json(new
                        {
                            code = 0,
                            data = new
                            {
                                userId = a.UserId, playerId = a.PlayerId, key = a.Key, email = a.Email ?? "", emailStatus = a.Email == null ? "0" : "1",
                                servers = Servers.Select(s => new { s.ServerID, s.Host, s.Port, s.ServerName }).ToArray(),
                            },
                        });
                    }
                case "/account/applyBindEmail":
                    {
                        Account a = Accounts.Find(x => x.Key != null && x.Key == Get("certStr"));
                        string email = Get("email") ?? "";
                        if (a == null) return Json(new { ret = -1 });
                        if (!email.Contains('@') || email.StartsWith("@") || !email.Substring(email.IndexOf('@')).Contains('.')) return Json(new { ret = -3 });
                        if (Accounts.Any(x => x != a && x.Email == email)) return Json(new { ret = -4 });
                        a.Email = email;
                        EmailBound?.Invoke(a.PlayerId);
                        return Json(new { ret = 0 });
                    }
                case "/pay/common/getPayInfo":
                    // An order is opened for a known player; nothing is ever credited: the store stand-in declines the payment.
                    if (!Accounts.Any(x => x.UserId.ToString() == Get("userId"))) return Json(new { ret = 2 });
                    return Json(new { ret = 0, payType = 1, paymentId = Guid.NewGuid().ToString("N"), data = "" });
                case "/pay/googlepay/callback":
                    return Json(new { ret = 4, paymentId = Get("paymentId") ?? "" });
            }
            if (!path.StartsWith("/cdn/") && !path.StartsWith("/cdn2/")) return null;
            // CDN: <channel>/<version>/<announceVer>_<lang>.txt, <channel>/<version>/<resourceVer>/BuildInfo.txt, .../Android/<bundle>.assetbundle
            string file = path.Substring(path.LastIndexOf('/') + 1);
            if (file.StartsWith(AnnounceVersion + "_") && file.EndsWith(".txt")) return Encoding.UTF8.GetBytes(Notice);
            if (file == "BuildInfo.txt" && path.Contains("/" + ResourceVersion + "/"))
            {
                var info = new StringBuilder(ResourceVersion + "\nName,IsAllInOne,MD5,Dependencies,Size\n");
                foreach (var b in Bundles.OrderBy(b => b.Key, StringComparer.Ordinal))
                    info.Append(b.Key + ",0," + Md5(b.Value) + ",," + b.Value.Length + "\n");
                return Encoding.UTF8.GetBytes(info.ToString());
            }
            if (file.EndsWith(".assetbundle") && path.Contains("/" + ResourceVersion + "/Android/"))
                return Bundles.TryGetValue(file.Substring(0, file.Length - ".assetbundle".Length), out byte[] bundle) ? bundle : null;
            return null;
        }

        public void Dispose() { m_Listener.Close(); }
    }
}
