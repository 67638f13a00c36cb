using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using Network.AMF3;
using ProtoBuf.Meta;

/// <summary>Handler of a reply or push: response["data"] = the decoded reply, request = the map that was sent.</summary>
public delegate void SocketCallback(ASObject response, ASObject request);

/// <summary>
/// The game's connection to the game server. Frame (both ways): body length, module and action as
/// 4-byte big-endian integers, then the body; a request body is the AMF3 of its map, a reply body
/// is protobuf of the type that RegisterProtocol gave for its (module, action). Connecting and
/// receiving run in the background; replies are delivered only by Update (Index.Update pumps it).
/// A lost or refused connection, or a reply awaited longer than Config.Timeout, stops the socket
/// and calls the callbacks on (99999, 99999).
/// </summary>
public class SocketManager
{
    public const int DisconnectModule = 99999;
    public const int DisconnectAction = 99999;
    /// <summary>Real seconds a reply may take before a timeout can count: the host may run game time faster than real time.</summary>
    private const float MinRealWait = 2f;

    private static SocketManager sInstance;

    private readonly Dictionary<long, Type> mTypes = new Dictionary<long, Type>();
    private readonly Dictionary<long, List<SocketCallback>> mCallbacks = new Dictionary<long, List<SocketCallback>>();
    private readonly Dictionary<long, Queue<ASObject>> mRequests = new Dictionary<long, Queue<ASObject>>();
    private readonly Queue<byte[]> mOutgoing = new Queue<byte[]>();
    // Filled by the receive loop: (connection generation, whole frames of one read, or null for "connection lost").
    private readonly ConcurrentQueue<(int generation, List<(int module, int action, byte[] body)> frames)> mIncoming =
        new ConcurrentQueue<(int, List<(int, int, byte[])>)>();
    private readonly Func<bool> mBusyCheck;
    private TcpClient mClient;
    private NetworkStream mStream;
    private string mHost;
    private int mPort;
    private volatile int mGeneration;
    private volatile bool mConnected;
    private int mAwaited;
    private float mWaitTime;
    private DateTime mWaitStart;
    private bool mOverlay;

    private SocketManager()
    {
        mBusyCheck = () => mAwaited > 0 || !mIncoming.IsEmpty || (mClient != null && mOutgoing.Count > 0);
    }

    public static SocketManager GetInstance()
    {
        if (sInstance == null) sInstance = new SocketManager();
        return sInstance;
    }

    private static long Key(int module, int action)
    {
        return ((long)module << 32) | (uint)action;
    }

    /// <summary>Replies on (module, action) are decoded as valueType (a [ProtoContract] class or int).</summary>
    public void RegisterProtocol(int module, int action, Type valueType)
    {
        mTypes[Key(module, action)] = valueType;
    }

    /// <summary>
    /// flag true: the callback is added to those of (module, action) (several models may listen);
    /// flag false: it becomes the only one (replaces any others; GlobalModel's disconnect handler).
    /// Either way a callback is never held twice: the same method on an object of the same class
    /// (e.g. a re-created model) replaces the earlier registration.
    /// </summary>
    public void RegisterCallback(int module, int action, SocketCallback callback, bool flag = false)
    {
        long key = Key(module, action);
        List<SocketCallback> list;
        if (!mCallbacks.TryGetValue(key, out list)) mCallbacks[key] = list = new List<SocketCallback>();
        if (!flag) list.Clear();
        list.RemoveAll(cb => cb.Method == callback.Method && (cb.Target == null ? callback.Target == null : callback.Target != null && cb.Target.GetType() == callback.Target.GetType()));
        list.Add(callback);
    }

    /// <summary>
    /// Sends data (null = an empty map) on (module, action) and awaits its reply; messages pushed
    /// while connecting go out once connected. showLoading: the connection-wait overlay (ConnectAlert)
    /// shows while the reply is awaited.
    /// </summary>
    public void PushMessage(int module, int action, ASObject data = null, bool showLoading = true)
    {
        if (mClient == null)
        {
            UnityEngine.Debug.Log("SocketManager: not started, dropped " + module + "," + action);
            return;
        }
        if (data == null) data = new ASObject();
        byte[] body = AMF3Writer.Encode(data);
        byte[] frame = new byte[12 + body.Length];
        BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(0), body.Length);
        BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(4), module);
        BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(8), action);
        Buffer.BlockCopy(body, 0, frame, 12, body.Length);
        mOutgoing.Enqueue(frame);

        long key = Key(module, action);
        Queue<ASObject> queue;
        if (!mRequests.TryGetValue(key, out queue)) mRequests[key] = queue = new Queue<ASObject>();
        queue.Enqueue(data);
        if (mAwaited++ == 0)
        {
            mWaitTime = 0f;
            mWaitStart = DateTime.UtcNow;
        }
        WatchBusy();
        if (showLoading && !mOverlay) Overlay(true);
        Flush();
    }

    /// <summary>
    /// Connects in the background (kept as it is when already connected to the same address). A host
    /// may name the port of its web side ("name:80", it is also Config.Host); the socket uses the name.
    /// </summary>
    public void Start(string host, int port)
    {
        if (mClient != null && host == mHost && port == mPort) return;
        Stop(false);
        mHost = host;
        mPort = port;
        TcpClient client = mClient = new TcpClient();
        int generation = mGeneration;
        Task.Run(async () =>
        {
            try
            {
                await client.ConnectAsync(host.Split(':')[0], port);
                NetworkStream stream = client.GetStream();
                lock (mIncoming)
                {
                    if (generation != mGeneration) return;
                    mStream = stream;
                    mConnected = true;
                }
                byte[] buffer = new byte[65536];
                MemoryStream pending = new MemoryStream();
                while (true)
                {
                    int count = await stream.ReadAsync(buffer, 0, buffer.Length);
                    if (count == 0) throw new EndOfStreamException("closed by the server");
                    pending.Write(buffer, 0, count);
                    // Whole frames read so far go out together (a reply and its pushes); a partial one waits.
                    byte[] data = pending.GetBuffer();
                    int length = (int)pending.Length, position = 0;
                    var batch = new List<(int, int, byte[])>();
                    while (length - position >= 12 && length - position - 12 >= BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(position)))
                    {
                        byte[] body = new byte[BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(position))];
                        Buffer.BlockCopy(data, position + 12, body, 0, body.Length);
                        batch.Add((BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(position + 4)), BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(position + 8)), body));
                        position += 12 + body.Length;
                    }
                    if (batch.Count == 0) continue;
                    pending = new MemoryStream();
                    pending.Write(data, position, length - position);
                    mIncoming.Enqueue((generation, batch));
                }
            }
            catch (Exception e)
            {
                if (generation == mGeneration) Logger.Log("socket " + host + ":" + port + " closed: " + e.Message);
            }
            mIncoming.Enqueue((generation, null));
        });
    }

    /// <summary>Closes the connection and forgets awaited replies; notify: calls the (99999, 99999) callbacks.</summary>
    public void Stop(bool notify)
    {
        lock (mIncoming)
        {
            mGeneration++;
            mConnected = false;
        }
        if (mClient != null) mClient.Close();
        mClient = null;
        mStream = null;
        mHost = null;
        mOutgoing.Clear();
        mRequests.Clear();
        mAwaited = 0;
        mIncoming.Clear();
        Overlay(false);
        if (notify)
        {
            ActionResult data = new ActionResult();
            data.result = ActionResult.FAIL;
            data.msg = "disconnect";
            Dispatch(DisconnectModule, DisconnectAction, data, new ASObject());
        }
    }

    /// <summary>Sends what waits for the connection and delivers the frames received so far.</summary>
    public void Update(float deltaTime)
    {
        if (mAwaited > 0) WatchBusy();
        Flush();
        while (mIncoming.TryDequeue(out var item))
        {
            if (item.generation != mGeneration) continue;
            if (item.frames == null)
            {
                Stop(true);
                return;
            }
            foreach (var frame in item.frames)
            {
                if (item.generation != mGeneration) break; // a callback stopped the socket
                Receive(frame.module, frame.action, frame.body);
            }
        }
        if (mAwaited > 0)
        {
            mWaitTime += deltaTime;
            if (mWaitTime >= Config.Timeout && (DateTime.UtcNow - mWaitStart).TotalSeconds >= Math.Min(Config.Timeout, MinRealWait))
            {
                Logger.Log("request timeout...");
                Stop(true);
            }
        }
    }

    private void Receive(int module, int action, byte[] body)
    {
        long key = Key(module, action);
        ASObject request = null;
        Queue<ASObject> queue;
        if (mRequests.TryGetValue(key, out queue) && queue.Count > 0)
        {
            request = queue.Dequeue();
            if (--mAwaited == 0) Overlay(false);
            mWaitTime = 0f;
            mWaitStart = DateTime.UtcNow;
        }
        Type type;
        if (!mTypes.TryGetValue(key, out type))
        {
            UnityEngine.Debug.Log("SocketManager: no protocol registered for " + module + "," + action);
            return;
        }
        object data;
        try
        {
            data = RuntimeTypeModel.Default.Deserialize(new MemoryStream(body), null, type);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log("SocketManager: cannot read " + module + "," + action + " as " + type.Name + ": " + e.Message);
            return;
        }
        Dispatch(module, action, data, request ?? new ASObject());
    }

    private void Dispatch(int module, int action, object data, ASObject request)
    {
        List<SocketCallback> list;
        if (!mCallbacks.TryGetValue(Key(module, action), out list)) return;
        foreach (SocketCallback callback in list.ToArray())
        {
            ASObject response = new ASObject();
            response["data"] = data;
            try
            {
                callback(response, request);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log("error in callback " + module + "," + action + ": " + e);
            }
        }
    }

    private void Flush()
    {
        if (!mConnected || mStream == null) return;
        try
        {
            while (mOutgoing.Count > 0)
            {
                byte[] frame = mOutgoing.Peek();
                mStream.Write(frame, 0, frame.Length);
                mOutgoing.Dequeue();
            }
        }
        catch (Exception e)
        {
            Logger.Log("socket send failed: " + e.Message);
            Stop(true);
        }
    }

    /// <summary>ConnectAlert without its own (game-time) timeout: the timeout is kept here.</summary>
    private void Overlay(bool show)
    {
        if (!show && !mOverlay) return;
        mOverlay = show;
        try
        {
            if (show) ConnectAlert.Show(false, 1f);
            else ConnectAlert.Hide();
        }
        catch (Exception e)
        {
            Logger.Log("ConnectAlert: " + e.Message);
        }
    }

    /// <summary>The host waits while this says busy (a reply awaited, frames undelivered, or sends waiting); re-added if the host cleared its list.</summary>
    private void WatchBusy()
    {
        if (!UnityEngine.EngineHost.BusyChecks.Contains(mBusyCheck)) UnityEngine.EngineHost.BusyChecks.Add(mBusyCheck);
    }
}
