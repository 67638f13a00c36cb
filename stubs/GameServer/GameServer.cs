// Stand-in for the game server: a plain loopback server, not a rebuilt one. It logs each request and
// answers from reply files (replies/<module>_<action>.json, replies/http/<path>.txt) and serves assets/.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LitJson;
using Network.AMF3;

/// <summary>
/// Socket side (127.0.0.1:SocketPort): frames of 4-byte big-endian body length, module and action,
/// then the body; a request body is an AMF3 map, logged as "module,action {key: value, ...}" and
/// answered from the first &lt;module&gt;_&lt;action&gt;.&lt;key&gt;=&lt;value&gt;.json (a value of a request key) or &lt;module&gt;_&lt;action&gt;.json found in OverrideFolders,
/// then RepliesFolder/accounts/&lt;account&gt;/ (the userName of the connection's last 99,1 sign-in, when that folder exists:
/// an account's files that differ from the default ones), then RepliesFolder:
/// {"type": "LoginValue", "data": {...}, "pushes": [{"module": 100, "action": 101, "type": "...", "data": {...}}]}
/// (the reply and then the pushes, protobuf-net, sent in one write; no file: nothing is sent).
/// HTTP side (http://127.0.0.1:HttpPort/): /assets/... from AssetsFolder (in .xml files "{{host}}" becomes
/// "127.0.0.1:HttpPort", the server's host as the game uses it for HTTP too, and "{{port}}" the SocketPort) and /api/... from the first http/&lt;path with '/' as '_'&gt;.txt
/// (e.g. http/api_loginmsg_getLoginMessage.php.txt) in OverrideFolders, then RepliesFolder; /api/game_dev/register.php
/// registers its username for this run: "ok:&lt;text&gt;", or "fail:1:&lt;reason&gt;" when the name is taken (see Register).
/// </summary>
public class GameServer
{
    /// <summary>Folder of the reply files (default: setting GAME_REPLIES, else replies/ beside the assembly, else the source folder).</summary>
    public string RepliesFolder;
    /// <summary>Folders searched before RepliesFolder, first first (tests put their own replies here).</summary>
    public List<string> OverrideFolders = new List<string>();
    /// <summary>Folder served at /assets/ (default: setting GAME_ASSETS, else assets/ of the project root).</summary>
    public string AssetsFolder;
    /// <summary>One line per request received: "module,action {args}" and "HTTP /api/... {args}".</summary>
    public readonly List<string> Received = new List<string>();
    /// <summary>Every log line (requests, answers, missing files, errors); called on the server's threads.</summary>
    public Action<string> Log;
    public int SocketPort { get; private set; }
    public int HttpPort { get; private set; }

    private TcpListener mListener;
    private HttpListener mHttp;
    private readonly List<TcpClient> mClients = new List<TcpClient>();
    private volatile bool mRunning;

    public GameServer()
    {
        RepliesFolder = Environment.GetEnvironmentVariable("GAME_REPLIES");
        if (string.IsNullOrEmpty(RepliesFolder))
        {
            RepliesFolder = Path.Combine(AppContext.BaseDirectory, "replies");
            string source = FindUp(Path.Combine("stubs", "GameServer", "replies"));
            if (!Directory.Exists(RepliesFolder) && source != null) RepliesFolder = source;
        }
        AssetsFolder = Environment.GetEnvironmentVariable("GAME_ASSETS");
        if (string.IsNullOrEmpty(AssetsFolder))
        {
            string root = FindUp(Path.Combine("stubs", "GameServer"));
            AssetsFolder = Path.GetFullPath(root == null ? "assets" : Path.Combine(root, "..", "..", "assets"));
        }
    }

    /// <summary>Listens on 127.0.0.1; a port 0 takes a free port (see SocketPort / HttpPort).</summary>
    public void Start(int socketPort = 0, int httpPort = 0)
    {
        mRunning = true;
        mListener = new TcpListener(IPAddress.Loopback, socketPort);
        mListener.Start();
        SocketPort = ((IPEndPoint)mListener.LocalEndpoint).Port;
        for (int attempt = 0; ; attempt++)
        {
            int port = httpPort != 0 ? httpPort : FreePort();
            mHttp = new HttpListener();
            mHttp.Prefixes.Add("http://127.0.0.1:" + port + "/");
            try
            {
                mHttp.Start();
                HttpPort = port;
                break;
            }
            catch (HttpListenerException)
            {
                mHttp.Close();
                if (httpPort != 0 || attempt >= 5) throw;
            }
        }
        Task.Run(AcceptLoop);
        Task.Run(HttpLoop);
        Write("listening: socket 127.0.0.1:" + SocketPort + ", http 127.0.0.1:" + HttpPort + ", replies " + RepliesFolder);
    }

    public void Stop()
    {
        mRunning = false;
        try { mListener?.Stop(); } catch (Exception) { }
        try { mHttp?.Close(); } catch (Exception) { }
        lock (mClients)
        {
            foreach (TcpClient client in mClients) client.Close();
            mClients.Clear();
        }
    }

    /// <summary>Runs the stand-in alone: [--port N] [--http-port N] [--replies DIR] [--assets DIR]; Ctrl-C stops.</summary>
    public static void Main(string[] args)
    {
        GameServer server = new GameServer();
        server.Log = Console.WriteLine;
        int port = 0, httpPort = 0;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--port": port = int.Parse(args[i + 1]); break;
                case "--http-port": httpPort = int.Parse(args[i + 1]); break;
                case "--replies": server.RepliesFolder = args[i + 1]; break;
                case "--assets": server.AssetsFolder = args[i + 1]; break;
            }
        }
        server.Start(port, httpPort);
        ManualResetEvent stop = new ManualResetEvent(false);
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
        stop.WaitOne();
        server.Stop();
    }

    // ---- socket side ----

    private async Task AcceptLoop()
    {
        while (mRunning)
        {
            TcpClient client;
            try { client = await mListener.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            lock (mClients) mClients.Add(client);
            _ = Task.Run(() => Serve(client));
        }
    }

    private void Serve(TcpClient client)
    {
        try
        {
            NetworkStream stream = client.GetStream();
            byte[] header = new byte[12];
            string account = null;
            while (mRunning)
            {
                stream.ReadExactly(header, 0, 12);
                byte[] body = new byte[BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(0))];
                stream.ReadExactly(body, 0, body.Length);
                byte[] answer = Answer(BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(4)), BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(8)), body, ref account);
                if (answer != null) stream.Write(answer, 0, answer.Length);
            }
        }
        catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException)
        {
        }
        finally
        {
            lock (mClients) mClients.Remove(client);
            client.Close();
        }
    }

    /// <summary>The frames (reply, then pushes) answering one request, or null; a 99,1 sign-in with a userName sets the connection's account.</summary>
    private byte[] Answer(int module, int action, byte[] body, ref string account)
    {
        object args;
        try { args = body.Length == 0 ? new ASObject() : AMF3Reader.Decode(body); }
        catch (Exception e) { args = "<bad AMF3: " + e.Message + ">"; }
        Record(module + "," + action + " " + Format(args));
        if (module == 99 && action == 1 && args is ASObject login && login.ContainsKey("userName")) account = login["userName"] as string;
        string name = module + "_" + action + ".json";
        // A reply for one value of a request key, "<module>_<action>.<key>=<value>.json", comes first.
        string file = null;
        if (args is ASObject map)
            foreach (KeyValuePair<string, object> arg in map)
                if (file == null && arg.Value is IConvertible)
                    file = FindReply(module + "_" + action + "." + arg.Key + "=" + Convert.ToString(arg.Value, System.Globalization.CultureInfo.InvariantCulture) + ".json", account);
        file = file ?? FindReply(name, account);
        if (file == null)
        {
            Write("no reply file " + name);
            return null;
        }
        try
        {
            JsonData json = JsonMapper.ToObject(File.ReadAllText(file));
            MemoryStream output = new MemoryStream();
            WriteFrame(output, module, action, json);
            if (Has(json, "pushes"))
            {
                JsonData pushes = json["pushes"];
                for (int i = 0; i < pushes.Count; i++)
                    WriteFrame(output, (int)pushes[i]["module"], (int)pushes[i]["action"], pushes[i]);
            }
            return output.ToArray();
        }
        catch (Exception e)
        {
            Write("bad reply file " + file + ": " + e.Message);
            return null;
        }
    }

    private void WriteFrame(MemoryStream output, int module, int action, JsonData reply)
    {
        string typeName = (string)reply["type"];
        object value = ReplyBuilder.Build(typeName, Has(reply, "data") ? reply["data"] : null);
        byte[] body = ReplyBuilder.Serialize(value);
        byte[] header = new byte[12];
        BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(0), body.Length);
        BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), module);
        BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(8), action);
        output.Write(header, 0, 12);
        output.Write(body, 0, body.Length);
        Write("  -> " + module + "," + action + " " + typeName + " (" + body.Length + " bytes)");
    }

    // ---- HTTP side ----

    private async Task HttpLoop()
    {
        while (mRunning)
        {
            HttpListenerContext context;
            try { context = await mHttp.GetContextAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => ServeHttp(context));
        }
    }

    private void ServeHttp(HttpListenerContext context)
    {
        HttpListenerResponse response = context.Response;
        try
        {
            string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).Trim();
            byte[] content = null;
            if (path.StartsWith("/assets/"))
            {
                Write("HTTP " + path);
                string root = Path.GetFullPath(AssetsFolder);
                string file = Path.GetFullPath(Path.Combine(root, path.Substring("/assets/".Length)));
                if (file.StartsWith(root) && File.Exists(file))
                {
                    content = File.ReadAllBytes(file);
                    if (file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                        content = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(content).Replace("{{host}}", "127.0.0.1:" + HttpPort).Replace("{{port}}", SocketPort.ToString()));
                }
                // A bundle is a folder: asking for it answers, its files are fetched one by one.
                else if (file.StartsWith(root) && Directory.Exists(file)) content = new byte[0];
            }
            else
            {
                ASObject args = HttpArgs(context.Request);
                Record("HTTP " + context.Request.HttpMethod + " " + path + " " + Format(args));
                string name = path.Trim('/').Replace('/', '_') + ".txt";
                string file = FindReply(Path.Combine("http", name));
                if (path == "/api/game_dev/register.php") content = Encoding.UTF8.GetBytes(Register(args["username"] as string ?? string.Empty));
                else if (file != null) content = File.ReadAllBytes(file);
                else Write("no reply file http/" + name);
            }
            if (content == null)
            {
                Write("  -> 404 " + path);
                response.StatusCode = 404;
            }
            else
            {
                response.ContentLength64 = content.Length;
                response.OutputStream.Write(content, 0, content.Length);
            }
        }
        catch (Exception e)
        {
            Write("HTTP error: " + e.Message);
            response.StatusCode = 500;
        }
        try { response.Close(); } catch (Exception) { }
    }

    /// <summary>Names registered in this run (register.php).</summary>
    private readonly HashSet<string> mRegistered = new HashSet<string>();

    /// <summary>A register.php answer as LoginModel.RegisterCallback reads it. A name is taken when it was registered
    /// earlier in this run or a reply folder holds accounts/&lt;name&gt;/.</summary>
    private string Register(string name)
    {
        lock (mRegistered)
        {
            if (OverrideFolders.Concat(new[] { RepliesFolder }).Any(folder => folder != null && Directory.Exists(Path.Combine(folder, "accounts", name))) || !mRegistered.Add(name))
                return "fail:1:The account name " + name + " is already taken.";
        }
        return "ok:Account " + name + " registered.";
    }

    /// <summary>Query and form fields of an HTTP request (a body that is not a form is kept whole under "body").</summary>
    private static ASObject HttpArgs(HttpListenerRequest request)
    {
        ASObject args = new ASObject();
        foreach (string key in request.QueryString.AllKeys) if (key != null) args[key] = request.QueryString[key];
        if (!request.HasEntityBody) return args;
        string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
        if (request.ContentType != null && request.ContentType.StartsWith("application/x-www-form-urlencoded") || body.Contains("=") && !body.TrimStart().StartsWith("{"))
        {
            foreach (string pair in body.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string key = Uri.UnescapeDataString((eq < 0 ? pair : pair.Substring(0, eq)).Replace('+', ' '));
                args[key] = eq < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
        }
        else if (body.Length > 0)
        {
            args["body"] = body;
        }
        return args;
    }

    // ---- helpers ----

    private string FindReply(string name, string account = null)
    {
        string accountFolder = string.IsNullOrEmpty(account) || RepliesFolder == null ? null : Path.Combine(RepliesFolder, "accounts", account);
        if (accountFolder != null && !Directory.Exists(accountFolder)) accountFolder = null;
        foreach (string folder in OverrideFolders.Concat(new[] { accountFolder, RepliesFolder }))
        {
            if (folder == null) continue;
            string file = Path.Combine(folder, name);
            if (File.Exists(file)) return file;
        }
        return null;
    }

    private void Record(string line)
    {
        lock (Received) Received.Add(line);
        Write(line);
    }

    private void Write(string line)
    {
        Log?.Invoke(line);
    }

    /// <summary>A request value as logged: maps {key: value, ...}, lists [a, b], text as it is.</summary>
    public static string Format(object value)
    {
        switch (value)
        {
            case null: return "null";
            case bool b: return b ? "true" : "false";
            case string s: return s;
            case double d: return d.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
            case ASObject map: return "{" + string.Join(", ", map.Select(kv => kv.Key + ": " + Format(kv.Value))) + "}";
            case System.Collections.IEnumerable list: return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
            default: return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    private static bool Has(JsonData json, string key)
    {
        return json != null && json.IsObject && json.Keys.Contains(key) && json[key] != null;
    }

    private static string FindUp(string relative)
    {
        for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            string path = Path.Combine(dir.FullName, relative);
            if (Directory.Exists(path)) return path;
        }
        return null;
    }

    private static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }
}
