// Stand-in for the Unity engine (UnityEngine): WWW (http:// in the background, file:// and plain paths at once), AssetBundle (a folder of files), Caching, TextAsset
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        internal static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool done;
        byte[] data;
        string err;
        AssetBundle bundle;

        public string url { get; }

        public WWW(string url)
        {
            this.url = url;
            // Only http and https load in the background here. File urls and plain paths are read
            // in the constructor, so isDone is true at once; Unity's WWW also loads local files
            // asynchronously.
            if (IsHttp(url))
            {
                EngineHost.WWWStarted();
                Task.Run(async () =>
                {
                    try
                    {
                        using (HttpResponseMessage resp = await http.GetAsync(url))
                        {
                            data = await resp.Content.ReadAsByteArrayAsync();
                            if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                        }
                    }
                    catch (Exception e)
                    {
                        err = e.Message;
                    }
                    finally
                    {
                        done = true;
                        EngineHost.WWWDone();
                    }
                });
            }
            else
            {
                string path = LocalPath(url);
                if (File.Exists(path)) data = File.ReadAllBytes(path);
                else if (Directory.Exists(path)) data = new byte[0];
                else err = "Couldn't open file " + path;
                done = true;
            }
        }

        internal static bool IsHttp(string url) => url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
        internal static string StripQuery(string url) { int q = url.IndexOf('?'); return q < 0 ? url : url.Substring(0, q); }

        internal static string LocalPath(string url)
        {
            url = StripQuery(url);
            return url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
        }

        // Reads a file or URL at once: null when missing.
        internal static byte[] Fetch(string location)
        {
            if (!IsHttp(location))
            {
                string path = LocalPath(location);
                return File.Exists(path) ? File.ReadAllBytes(path) : null;
            }
            try
            {
                using (HttpResponseMessage resp = Task.Run(() => http.GetAsync(location)).Result)
                {
                    return resp.IsSuccessStatusCode ? resp.Content.ReadAsByteArrayAsync().Result : null;
                }
            }
            catch (Exception e)
            {
                EngineHost.Log?.Invoke("WWW: " + location + ": " + e.Message);
                return null;
            }
        }

        internal static string Decode(byte[] b)
        {
            if (b == null) return "";
            int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(b, skip, b.Length - skip);
        }

        public bool isDone => done;
        /// <summary>
        /// Jumps from 0 to 1; Unity reports fractional progress while loading.
        /// </summary>
        public float progress => done ? 1f : 0f;
        public string error => done ? err : null;
        public byte[] bytes => done ? data ?? new byte[0] : new byte[0];
        public string text => done ? Decode(data) : "";

        // The url (without its query) taken as a folder of files; null when the download failed.
        public AssetBundle assetBundle => !done || err != null ? null : bundle ?? (bundle = new AssetBundle(StripQuery(url).TrimEnd('/')));

        public void Dispose() { }

        /// <summary>
        /// The version is ignored and nothing is cached, unlike Unity, which keeps bundles by
        /// version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s);
    }

    public class AssetBundle : Object
    {
        readonly string folder;
        internal AssetBundle(string folder) { this.folder = folder; name = folder; }

        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;
        public Object LoadAsset(string name, Type type) => Resources.LoadFrom(folder + "/" + name, type);
        /// <summary>
        /// Does nothing here; Unity frees the bundle's memory.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public static class Caching
    {
        public static bool ready => true;
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        public TextAsset(byte[] bytes) { data = bytes ?? new byte[0]; }
        public string text => WWW.Decode(data);
        public byte[] bytes => data;
    }
}
