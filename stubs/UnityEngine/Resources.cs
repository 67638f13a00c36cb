// Stand-in for the Unity engine (UnityEngine): Resources (views, text files and blank art from EngineHost.AssetsFolder/Resources)
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        static readonly Dictionary<string, GameObject> views = new Dictionary<string, GameObject>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance) =>
            LoadFrom(Path.Combine(EngineHost.AssetsFolder ?? "", "Resources", path), systemTypeInstance);
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        internal static void ClearCache()
        {
            cache.Clear();
            views.Clear();
        }

        // Loads the asset at a file path or URL (without extension) as the asked type, cached per location and type:
        //  GameObject/Object/a Component type: <location>.view (or, for "x.prefab", x.view), parsed as a prefab;
        //  TextAsset (or Object without a view): the file itself or <location>.txt/.xml/.bytes/.json;
        //  other engine objects (Texture, AudioClip...): a blank object, as missing art is blank. Missing: null.
        internal static Object LoadFrom(string location, Type type)
        {
            type = type ?? typeof(Object);
            bool wantText = typeof(TextAsset).IsAssignableFrom(type);
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = LoadView(location);
                if (go != null) return type == typeof(Object) || type == typeof(GameObject) ? go : (Object)go.GetComponent(type);
                if (type != typeof(Object)) return null;
                wantText = true;
            }
            if (cache.TryGetValue((location, type), out Object hit) && hit) return hit;
            Object result = null;
            if (wantText)
            {
                foreach (string ext in new[] { "", ".txt", ".xml", ".bytes", ".json" })
                {
                    byte[] b = WWW.Fetch(location + ext);
                    if (b != null)
                    {
                        result = new TextAsset(b) { name = Path.GetFileNameWithoutExtension(location) };
                        break;
                    }
                }
            }
            else if (!type.IsAbstract)
            {
                result = (Object)Activator.CreateInstance(type, true);
                result.name = Path.GetFileName(location);
            }
            if (result != null) cache[(location, type)] = result;
            return result;
        }

        // The prefab of <location>.view (or, for "x.prefab", x.view), parsed once per location.
        static GameObject LoadView(string location)
        {
            if (views.TryGetValue(location, out GameObject go) && go) return go;
            string ext = Path.GetExtension(location);
            byte[] view = WWW.Fetch(location + ".view") ?? (ext.Length > 0 ? WWW.Fetch(location.Substring(0, location.Length - ext.Length) + ".view") : null);
            if (view == null) return null;
            string rootName = Path.GetFileNameWithoutExtension(location.Substring(location.LastIndexOfAny(new[] { '/', '\\' }) + 1));
            return views[location] = View.Parse(WWW.Decode(view), rootName, location);
        }
    }
}
