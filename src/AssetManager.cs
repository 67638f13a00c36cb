/*
 * Loads game assets from Resources folders and from versioned AssetBundles, and keeps several
 * static caches. Downloaded bundles are kept by name with a fixed-size recency list, hero prefabs
 * are kept by id, and idle effect instances are pooled by name. Bundle loads run as coroutines on
 * CoroutineBehaviour and read each bundle's kind and version from XmlModel. Adding a bundle when
 * the recency list is full unloads the least recently used one. Module lookups try a loaded bundle
 * first and fall back to Resources.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Package 描述 Resource
/// name: 主键；
/// type：1、Asset; 2、Xml; 3、Hero
/// </summary>
public class AssetManager
{

    /// <summary>
    /// Hosts the bundle coroutines, so it must be assigned before LoadBundle asks for a bundle not
    /// yet in BundleMap.
    /// </summary>
    public static MonoBehaviour CoroutineBehaviour;

    /// <summary>
    /// Holds prefab assets, not instances; a destroyed entry compares equal to null and is dropped
    /// and reloaded on the next request.
    /// </summary>
    public static Dictionary<string, GameObject> heroPrefabCaches = new Dictionary<string, GameObject>();

    public static Dictionary<string, Queue<GameObject>> effectCaches = new Dictionary<string, Queue<GameObject>>();
    //AssetBundle队列
    private static string[] Queue = new string[Config.MapSize];

    /// <summary>
    /// Maps a bundle name to its finished WWW; each new name added here by AddBundle is also
    /// written into Queue.
    /// </summary>
    private static Dictionary<string, WWW> BundleMap = new Dictionary<string, WWW>();

    /// <summary>
    /// A bundle already in BundleMap goes straight to onComplete, with no download and no change to
    /// the recency order; on this path onComplete must not be null.
    /// </summary>
    public static void LoadBundle(string name, EventHandler onComplete)
    {
        if (BundleMap.ContainsKey(name))
        {
            onComplete(BundleMap[name].assetBundle);
        }
        else
        {
            CoroutineBehaviour.StartCoroutine(StartLoadBundle(name, onComplete));
        }
    }
    //协成加载Bundle
    private static IEnumerator StartLoadBundle(string name, EventHandler onComplete)
    {
        while (!Caching.ready)
        {
            yield return null;
        }
        //实例化www
        WWW www = LoadBundleFromWeb(name);
        yield return www;

        // On error nothing is stored, so the next LoadBundle call for this name tries the download
        // again.
        if (!string.IsNullOrEmpty(www.error))
        {
            Logger.Log("Error: " + www.error);
        }
        else
        {
            AddBundle(name, www);
            Logger.Log("Load Bundle " + name + " Done.");
        }
        
        if (onComplete != null)
            onComplete(www.assetBundle);
    }


    //从Web加载Assetbundle
    public static WWW LoadBundleFromWeb(string key)
    {
        XmlVersion xmlVarion = XmlModel.Get<XmlVersion>(key);
        string uri;
        // Kinds 1, 2 and 3 choose the asset, XML and hero bundle paths; any other kind leaves the
        // base URI empty, so the request is only the version query string.
        switch (xmlVarion.type)
        {
            case 1:
                uri = AssetURI.GetAssetBundlePath(key, xmlVarion.version);
                break;
            case 2:
                uri = AssetURI.GetXmlBundlePath(key, xmlVarion.version);
                break;
            case 3:
                uri = AssetURI.GetHeroBundlePath(key, xmlVarion.version);
                break;
            default:
                uri = string.Empty;
                break;
        }
        //加入版本号
        uri += "?ver=" + xmlVarion.version;

        Logger.Log("Load V" + xmlVarion.version + " Bundle: " + uri);

        // The version is also the cache key, so a cached copy is reused only while its stored
        // version matches; version 5 after a cached version 4 downloads again.
        return WWW.LoadFromCacheOrDownload(uri, xmlVarion.version);
    }

    //添加进加载完成的包
    public static void AddBundle(string name, WWW www)
    {
        // A new name is pushed to the front of Queue and the others shift back one slot, and the
        // name pushed off the end is unloaded. With MapSize 3 and Queue [a, b, c], adding d gives
        // [d, a, b] and unloads c.
        if (!BundleMap.ContainsKey(name))
        {

            string last = Queue[Config.MapSize - 1];
            for (int i = Config.MapSize - 2; i >= 0; i--)
            {
                Queue[i + 1] = Queue[i];
            }

            Queue[0] = name;

            if (last != null)
                UnloadBundle(last);

            BundleMap.Add(name, www);
        }
        else
        {
            BundleMap[name] = www;
        }
    }

    /// <summary>
    /// Unload(false) frees the bundle but keeps objects already loaded from it. isRemove is false
    /// when the caller is enumerating BundleMap, because removing a key during foreach would throw.
    /// </summary>
    public static void UnloadBundle(string name, bool isRemove = true)
    {
        if (BundleMap.ContainsKey(name))
        {
            WWW www = BundleMap[name];
            if (www != null)
            {
                www.assetBundle.Unload(false);
                www.Dispose();
                Logger.Log("Unload Bundle V" + XmlModel.GetVersion(name) + ": " + name + " Done.");
            }

            if (isRemove)
                BundleMap.Remove(name);
        }
    }

    /// <summary>
    /// Marks a loaded bundle as most recently used by moving its name to Queue[0] and shifting the
    /// names before it back one slot. With Queue [d, a, b], asking for b gives [b, d, a]. An
    /// unknown name returns null and leaves Queue alone.
    /// </summary>
    public static AssetBundle GetBundle(string name)
    {
        if (BundleMap.ContainsKey(name))
        {
            int index = 0;
            for (int i = 0; i < Config.MapSize; i++)
            {
                if (Queue[i] == name)
                {
                    index = i;
                    break;
                }
            }

            string first = Queue[index];
            for (int i = index - 1; i >= 0; i--)
            {
                Queue[i + 1] = Queue[i];
            }
            Queue[0] = first;

            return BundleMap[name].assetBundle;
        }

        return null;
    }

    public static T Load<T>(string path) where T : UnityEngine.Object
    {
        return Load(path, typeof(T)) as T;
    }

    /// <summary>
    /// A missing asset logs a warning and returns null instead of throwing.
    /// </summary>
    public static GameObject Load(string path)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        if (prefab == null)
        {
            Logger.Log("Warning: Load Failed " + path);
        }
        return prefab;
    }

    public static Object Load(string path, System.Type type)
    {
        Object obj = Resources.Load(path, type);
        if (obj == null)
        {
            Logger.Log("Warning: Load Failed " + path);
        }
        return obj;
    }
    
    public static GameObject LoadAtCommon(string name)
    {
        return LoadAtCommon(name, typeof(GameObject)) as GameObject;
    }

    public static Object LoadAtCommon(string name, System.Type type)
    {
        string path = AssetURI.GetModulePath("Common", name);
        return Load(path, type);
    }

    public static GameObject LoadAtControls(string name)
    {
        return LoadAtControls(name, typeof(GameObject)) as GameObject;

    }

    public static Object LoadAtControls(string name, System.Type type)
    {
        string path = AssetURI.GetModulePath("Controls", name);
        return Load(path, type);
    }

    public static Texture LoadTexture(string path)
    {
        return Load<Texture>(path);
    }

    /// <summary>
    /// 加载特效
    /// </summary>
    public static GameObject LoadEffect(string name, string path)
    {
        // A pooled instance comes back exactly as it was recycled; its state is not reset and its
        // active flag is not touched.
        if (effectCaches.ContainsKey(name) && effectCaches[name].Count > 0)
        {
            return effectCaches[name].Dequeue();
        }

        GameObject prefab = Load(path);

        if (prefab == null) return null;

        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        go.name = name;

        return go;
    }

    /// <summary>
    /// Pools the instance without deactivating it. Each name's queue is created on first use and
    /// has no size limit.
    /// </summary>
    public static void RecycleEffect(string name, GameObject go)
    {
        if (!effectCaches.ContainsKey(name))
        {
            effectCaches.Add(name, new Queue<GameObject>());
        }

        effectCaches[name].Enqueue(go);
    }

    //加载技能效果
    public static GameObject LoadAttackEffect(string name, string type)
    {
        // The pool key joins type and name: type fire with name hit gives key fire-hit and path
        // GetSkillPath(fire)/hit.
        string path = AssetURI.GetSkillPath(type) + "/" + name;
        return LoadEffect(type + "-" + name, path);
    }

    //加载Buff效果
    public static GameObject LoadBuffEffect(string name)
    {
        // Returns the prefab asset itself, not an instance, and does not use the effect pool.
        string path = AssetURI.GetBuffPath(name);
        return Load(path);
    }

    public static GameObject LoadAtBundle(string name, string bundle)
    {
        return LoadAtBundle<GameObject>(name, bundle);
    }

    /// <summary>
    /// 加载一个bundle里的资源
    /// </summary>
    public static T LoadAtBundle<T>(string name, string bundle) where T : UnityEngine.Object
    {
        // Going through GetBundle means each lookup also moves the bundle to the front of the
        // recency order.
        AssetBundle ab = GetBundle(bundle);
        if (ab != null)
        {
            return ab.LoadAsset<T>(name);
        }
        return null;
    }

    public static GameObject LoadAtModule(string name, string module)
    {
        return LoadAtModule<GameObject>(name, module);
    }

    /// <summary>
    /// 加载模块化下资源
    /// </summary>
    public static T LoadAtModule<T>(string name, string module) where T : UnityEngine.Object
    {
        //尝试从bundle下载
        if (BundleMap.ContainsKey(module))
        {
            // Only the last path segment is looked up in the bundle, so view/Shop becomes Shop.
            string[] split = name.Split('/');
            if (split.Length > 1)
            {
                name = split[split.Length - 1];
            }
            T o = BundleMap[module].assetBundle.LoadAsset<T>(name);
            if (o != null)
            {
                return o;
            }
        }
        // If the bundle branch ran, name now holds only its last segment, and that is what this
        // Resources path uses.
        string path = AssetURI.GetModulePath(module, name);
        return Load<T>(path);
    }

    public static void LoadModule(string name, EventHandler onComplete = null)
    {
        // A positive version means the module comes as a bundle. The bundle is loaded into
        // BundleMap while a connection alert shows. The module's root prefab is still loaded from
        // Resources, and later LoadAtModule calls for this module read from the bundle.
        if (XmlModel.GetVersion(name) > 0)
        {
            ConnectAlert.Show(false, 0.1f);
            LoadBundle(name, delegate (object data)
            {
                ConnectAlert.Hide();
                LoadLocalModule(name, onComplete);
            });
        }
        else
        {
            //使用local模块下的模块
            LoadLocalModule(name, onComplete);
        }
    }

    /// <summary>
    /// 加载
    /// </summary>
    static void LoadLocalModule(string name, EventHandler onComplete)
    {
        // If the prefab is missing, the method returns early and onComplete is never called.
        string path = AssetURI.GetModulePath(name);
        var prefab = Load<GameObject>(path);
        if (prefab == null) return;

        GameObject go = Object.Instantiate(prefab) as GameObject;
        go.name = name;
        if (onComplete != null) onComplete(go);
    }

    public static GameObject GetHeroPrefabCache(string id,UIActionAnimation.Dire dire)
    {
        if (heroPrefabCaches.ContainsKey(id))
        {
            GameObject prefab= heroPrefabCaches[id];
            if (prefab != null)
            {
                RefreshAnimation(prefab, dire);
            }
            return prefab;
        }      
        return null;
    }

    public static void LoadHeroPrefab(string id, EventHandler onComplete, UIActionAnimation.Dire dire = UIActionAnimation.Dire.RIGHTUP)
    {
        //先尝试从缓存中加载
        GameObject go = LoadLocalHeroPrefab(id,dire);
        // onComplete is called without a null check and receives null when no prefab exists for
        // the id.
        onComplete(go);      
    }

    /// <summary>
    /// Checks the cache first, then Resources at the Hero animation path for p plus the id, so id
    /// 12 loads p12. A prefab that is found is cached and turned to face the requested direction.
    /// </summary>
    public static GameObject LoadLocalHeroPrefab(string id, UIActionAnimation.Dire dire)
    {
        GameObject prefab = null;
        if (heroPrefabCaches.ContainsKey(id))
        {
            prefab = heroPrefabCaches[id];
            //再判断是否被销毁了
            if (prefab != null)
            {
                RefreshAnimation(prefab, dire);
            }
            else
            {
                heroPrefabCaches.Remove(id);
                return LoadLocalHeroPrefab(id, dire);
            }
        }
        else
        {
            string path = AssetURI.GetAnimationPath("Hero", "p" + id);
            prefab = Resources.Load<GameObject>(path);
            if (prefab != null)
            {
                heroPrefabCaches.Add(id, prefab);
                RefreshAnimation(prefab, dire);
            }
        }
        return prefab;
    }

    //从远程加载英雄
    public static void LoadRemoteHeroPrefab(string id, EventHandler onComplete,  UIActionAnimation.Dire dire)
    {
        if (heroPrefabCaches.ContainsKey(id))
        {
            GameObject go = heroPrefabCaches[id];
            //再判断是否被销毁了
            if (go == null)
            {
                heroPrefabCaches.Remove(id);
                LoadRemoteHeroPrefab(id, onComplete, dire);
            }
            else
            {
                if (onComplete != null)
                {
                    RefreshAnimation(go, dire);
                    onComplete(go);
                }
            }
        }
        else
        {
            LoadBundle(id, delegate (object data)
            {
                AssetBundle ab = data as AssetBundle;
                GameObject prefab = ab != null ? ab.LoadAsset<GameObject>("p" + id + ".prefab") : null;
                if (prefab != null)
                {
                    heroPrefabCaches.Add(id, prefab);
                    RefreshAnimation(prefab, dire);
                }
                // onComplete runs even when the prefab is null; a failed download passes a null
                // bundle.
                if (onComplete != null)
                    onComplete(prefab);
            });
        }
    }

    /// <summary>
    /// Changes the component on the shared prefab asset, so the facing carries over to every later
    /// instance. The prefab must have a UIActionAnimation. The prefix is the direction's entry in
    /// AnimationConfig.DIRE_STR followed by stand_.
    /// </summary>
    static void RefreshAnimation(GameObject prefab,UIActionAnimation.Dire dire)
    {
        UIActionAnimation animation=prefab.GetComponent<UIActionAnimation>();
        animation.dire = dire;
        animation.prefix = AnimationConfig.DIRE_STR[(int)dire] + "stand_";
    }

    //清理内存
    public static void ClearBattleCaches()
    {
        //清除英雄模型
        if (heroPrefabCaches != null)
        {
            heroPrefabCaches.Clear();
        }
        //清除英雄技能
        if (effectCaches != null)
        {
            // Pooled effects are scene instances, so each one is destroyed before the pools are
            // emptied.
            foreach (var item in effectCaches.Values)
            {
                while (item.Count > 0)
                {
                    Object.Destroy(item.Dequeue());
                }
                item.Clear();
            }
            effectCaches.Clear();
        }
    }

    //清除未使用资源 有效清除Bundle 资源
    public static void UnloadUnsed()
    {
        // Frees assets that nothing references, including objects left behind by bundles unloaded
        // with Unload(false), then runs a managed garbage collection.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    //取消掉所有的Bundle 资源
    public static void UnloadAll(bool unloadAllLoadedObjects = false)
    {
        // Each bundle is unloaded without being removed, because the dictionary is being
        // enumerated. The map and Queue are then cleared, so eviction starts over with no stale
        // names.
        foreach (string key in BundleMap.Keys)
        {
            UnloadBundle(key, false);
        }
        BundleMap.Clear();
        System.Array.Clear(Queue, 0, Queue.Length);
        UnloadUnsed();
    }

}
