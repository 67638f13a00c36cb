using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Form POST to the game's web side (register, maintenance and update notices). The request runs in
/// the background; its answer is handed to the callback on the game's frame, from UpdateManager:
/// the response text, or "error" when the request fails, times out or gets a non-success status.
/// </summary>
public class HttpHelper
{
    private static readonly HttpClient mClient = new HttpClient();
    private static readonly Queue<KeyValuePair<EventHandler, string>> mResults = new Queue<KeyValuePair<EventHandler, string>>();
    private static int mPending;
    private static readonly System.Func<bool> mBusy = () => Volatile.Read(ref mPending) > 0;

    /// <summary>A setting: when set (host:port), every call goes to this host, keeping its path.</summary>
    public static string Host;

    /// <summary>
    /// timeout is in milliseconds; 0 or less waits up to 100 s.
    /// </summary>
    public static void CreatePostHttpResponse(string url, IDictionary<string, string> parameters, EventHandler callback, int timeout)
    {
        Hook();
        Interlocked.Increment(ref mPending);
        Dictionary<string, string> form = parameters == null ? new Dictionary<string, string>() : new Dictionary<string, string>(parameters);
        string address = string.IsNullOrEmpty(Host) ? url.Trim() : "http://" + Host + new System.Uri(url.Trim()).PathAndQuery;
        int wait = timeout > 0 ? timeout : 100000;
        Task.Run(async () =>
        {
            string result;
            try
            {
                using (CancellationTokenSource cts = new CancellationTokenSource(wait))
                using (FormUrlEncodedContent content = new FormUrlEncodedContent(form))
                using (HttpResponseMessage response = await mClient.PostAsync(address, content, cts.Token))
                {
                    result = response.IsSuccessStatusCode ? await response.Content.ReadAsStringAsync() : "error";
                }
            }
            catch (System.Exception e)
            {
                result = "error";
                Logger.Log("Http post failed: " + address + " " + e.Message);
            }
            lock (mResults)
            {
                mResults.Enqueue(new KeyValuePair<EventHandler, string>(callback, result));
            }
        });
    }

    /// <summary>
    /// Hooks the delivery into the UpdateManager and the busy check into the engine host, again
    /// whenever either was dropped (UpdateManager.Clear on a return to login, a new game in the same process).
    /// </summary>
    private static void Hook()
    {
        UpdateManager.GetInstance().AddUpdateHandler(Deliver);
        if (!UnityEngine.EngineHost.BusyChecks.Contains(mBusy))
        {
            UnityEngine.EngineHost.BusyChecks.Add(mBusy);
        }
    }

    private static void Deliver(float deltaTime)
    {
        while (true)
        {
            KeyValuePair<EventHandler, string> result;
            lock (mResults)
            {
                if (mResults.Count == 0)
                    return;
                result = mResults.Dequeue();
            }
            try
            {
                if (result.Key != null)
                {
                    result.Key(result.Value);
                }
            }
            finally
            {
                Interlocked.Decrement(ref mPending);
            }
        }
    }
}
