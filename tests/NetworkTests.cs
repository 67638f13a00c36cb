/*
 * Drives the SocketManager singleton against local TCP servers and pumps its Update from the test
 * thread until a condition holds. Messages on the wire are a 12-byte header, three big-endian ints
 * for body length, module and action, followed by a protobuf body. Both tests share the singleton,
 * so each stops it in finally and they sit in the "Network" collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ProtoBuf;
using Xunit;

/// <summary>The socket layer: requests as AMF3 maps, replies decoded into the registered types, pushes, lost connections.</summary>
[Collection("Network")]
public class NetworkTests
{
    /// <summary>
    /// Up to 500 rounds of Update(0.01f) plus a 10 ms sleep, about five seconds, stopping early
    /// once done() holds. It never fails by itself; the caller's assertion does.
    /// </summary>
    static void Pump(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            SocketManager.GetInstance().Update(0.01f);
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void LoginRequestReachesServerAndItsReplyTheModel()
    {
        GameServer server = new GameServer();
        server.Start();
        try
        {
            LoginModel model = ModelManager.GetModel<LoginModel>();
            // The channel points the login model at this test server's socket port on loopback.
            model.SetChannel(new ChannelValue { name = "S1", host = "127.0.0.1", port = server.SocketPort }, false);
            AccountValue signedIn = null;
            model.AddOnceObserver("LoginSucceed", data => signedIn = data as AccountValue);
            model.DoLogin(new AccountValue { username = "zhaoyun", password = "secret" });
            Pump(() => signedIn != null);

            Assert.NotNull(signedIn);
            Assert.Equal("zhaoyun", signedIn.username);
            // The list is read under a lock on itself, and exactly one line must start with module
            // 99.
            lock (server.Received) Assert.StartsWith("99,1 {userName: zhaoyun, passWord: secret", server.Received.Single(l => l.StartsWith("99,")));

            // The server goes away: the disconnect handlers hear of it.
            bool lost = false;
            SocketManager.GetInstance().RegisterCallback(SocketManager.DisconnectModule, SocketManager.DisconnectAction, (r, q) => lost = true);
            server.Stop();
            // The empty push gives the manager traffic on a connection whose peer has stopped, so
            // the disconnect callback can fire.
            SocketManager.GetInstance().PushMessage(99, 1, new ASObject(), false);
            Pump(() => lost);
            Assert.True(lost);
        }
        finally
        {
            // Stop runs again here so that a failed assertion still shuts the server down.
            server.Stop();
            SocketManager.GetInstance().Stop(false);
        }
    }

    [Fact]
    public void FramesSplitAcrossReadsAndPushesAreDelivered()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        ActionResult reply = new ActionResult { status = 1, result = 1, msg = "split" };
        Thread server = new Thread(() =>
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                NetworkStream stream = client.GetStream();
                byte[] header = new byte[12];
                ReadFully(stream, header);
                // The header's first int is the request body's length. The body is read and
                // dropped, since the reply is fixed.
                ReadFully(stream, new byte[BigEndian(header, 0)]);
                // The reply one byte at a time, then an unasked push in the same write.
                foreach (byte b in Frame(41, 1, reply)) { stream.WriteByte(b); stream.Flush(); Thread.Sleep(1); }
                byte[] push = Frame(41, 2, new ActionResult { status = 1, result = 1, msg = "push" });
                stream.Write(push, 0, push.Length);
                // The sleep keeps the connection open while the client is still reading both
                // frames.
                Thread.Sleep(500);
            }
        });
        server.Start();
        SocketManager socket = SocketManager.GetInstance();
        List<string> seen = new List<string>();
        socket.RegisterProtocol(41, 1, typeof(ActionResult));
        socket.RegisterProtocol(41, 2, typeof(ActionResult));
        socket.RegisterCallback(41, 1, (r, q) => seen.Add(((ActionResult)r["data"]).msg + " for " + q["id"]));
        // The push has no request of its own, so its callback gets an empty object, hence "0
        // keys".
        socket.RegisterCallback(41, 2, (r, q) => seen.Add(((ActionResult)r["data"]).msg + " with " + q.Count() + " keys"));
        try
        {
            socket.Start("127.0.0.1", port);
            ASObject request = new ASObject();
            request["id"] = 7;
            socket.PushMessage(41, 1, request, false);
            Pump(() => seen.Count == 2);
            Assert.Equal(new[] { "split for 7", "push with 0 keys" }, seen);
        }
        finally
        {
            socket.Stop(false);
            listener.Stop();
        }
    }

    /// <summary>
    /// For example, a 5-byte body for module 41, action 1 gives 00 00 00 05, 00 00 00 29, 00 00 00
    /// 01, then the body.
    /// </summary>
    static byte[] Frame(int module, int action, object value)
    {
        System.IO.MemoryStream body = new System.IO.MemoryStream();
        Serializer.NonGeneric.Serialize(body, value);
        byte[] b = body.ToArray();
        return new[] { b.Length, module, action }.SelectMany(n => new[] { (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n }).Concat(b).ToArray();
    }

    static int BigEndian(byte[] b, int at) => (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];

    static void ReadFully(NetworkStream stream, byte[] buffer)
    {
        // Loops because one Read may return fewer bytes than asked, which matters for the reply
        // sent a byte at a time.
        for (int read = 0; read < buffer.Length;) read += stream.Read(buffer, read, buffer.Length - read);
    }
}
