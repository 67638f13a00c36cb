/*
 * Runs the startup loading screen as a chain of coroutines: app config, then channel config, then
 * a version bundle whose XmlVersion rows give each asset bundle a version and size. Bundles newer
 * than the version stored in PlayerPrefs under the same key are queued. If any are queued, the
 * PreNotice module is shown and downloading starts on its DownLoad event. Then the script library
 * and the language and data XML bundles load, and the Login module opens. With Config.IsCheck
 * already set, the checks are skipped and data initialization leads to the City module.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System;
using UnityEngine;
using System.Security;
using Mono.Xml;

public class LoadController : Controller
{
    private UILabel mLbTips;
    private UILabel mLbDot;
    private UILabel mLbSize;

    private UITexture mBackground;
    private UIProgressBar mProgressBar;

    private XmlModel mXmlModel;
    private GlobalModel mGlobalModel;
    /// <summary>
    /// Keys of bundles to download, filled by CheckVersion and consumed by DownloadAsset.
    /// </summary>
    private List<string> mNeedLoadHot;
    private PreNoticeModel mPreNoticeModel;

    /// <summary>
    /// Dot frames cycled by LoadingAnimation, from empty to six dots.
    /// </summary>
    private string[] STRLOAD = { "", ".", "..", "...", "....", ".....", "......" };

    /// <summary>
    /// Sum of the sizes of bundles already handled in the current download pass, used by RefreshBar
    /// as the base of the progress.
    /// </summary>
    private float mCurSize;

    /// <summary>
    /// Tick counter for LoadingAnimation, reset when the check path starts.
    /// </summary>
    private int mCount;

    protected override void Start()
    {

        mLbTips = UnityHelper.GetLabel(this.transform, "lbTips");
        mLbDot = UnityHelper.GetLabel(this.transform, "lbDot");
        mLbSize = UnityHelper.GetLabel(this.transform, "ProgressBar/Label");

        mProgressBar = UnityHelper.Get<UIProgressBar>(this.transform, "ProgressBar");

        mBackground = UnityHelper.Get<UITexture>(transform, "Background");
        mBackground.mainTexture = AssetManager.LoadTexture(AssetURI.GetBackgroundPath("loading1"));

        mXmlModel = ModelManager.GetModel<XmlModel>();
        mPreNoticeModel = ModelManager.GetModel<PreNoticeModel>();

        // Config.IsCheck is set once version checking and downloads finish, so a later start skips
        // the whole network chain.
        if (Config.IsCheck)
        {

            mLbTips.text = GetLabelText("loading");

            UpdateManager.GetInstance().RemoveTimerHandler(LoadingAnimation);
            // Removing before adding keeps only one registration of the 0.3 second timer even if
            // Start runs again.
            UpdateManager.GetInstance().AddTimerHandler(LoadingAnimation, 0.3f, -1);

            OnLoadXmlComplete();

        }
        else
        {
            // A stored non-empty Language is used; a missing or empty key falls back to
            // SetLanguage's default, which is also written back to PlayerPrefs.
            if (PlayerPrefs.HasKey("Language"))
            {
                Config.Language = PlayerPrefs.GetString("Language");
                if (Config.Language == string.Empty)
                {
                    SetLanguage();
                }
            }
            else
            {
                SetLanguage();
            }

            // GetLabelText returns an empty string when no XmlVersion row exists for the key.
            mLbTips.text = GetLabelText("check");

            mCount = 0;
            UpdateManager.GetInstance().RemoveTimerHandler(LoadingAnimation);
            UpdateManager.GetInstance().AddTimerHandler(LoadingAnimation, 0.3f, -1);

            mNeedLoadHot = new List<string>();

            StartCoroutine(CheckGameVersion());
        }

        base.Start();
    }

    protected override void OnDestroy()
    {
        if (mPreNoticeModel != null)
        {
            mPreNoticeModel.RemoveObserver("DownLoad", OnDownLoad);
        }
        UpdateManager.GetInstance().RemoveTimerHandler(LoadingAnimation);
        base.OnDestroy();
    }

    private void SetLanguage(string language = "en")
    {
        Config.Language = language;
        PlayerPrefs.SetString("Language", Config.Language);
        PlayerPrefs.Save();
    }

    private string GetLabelText(string key)
    {
        // XmlVersion rows also serve as localized texts, keyed by language prefix, e.g.
        // en_download; a missing row yields an empty string.
        XmlVersion val = mXmlModel.GetXmlItem<XmlVersion>(Config.Language + "_" + key);
        if (val != null) return val.desc;

        return string.Empty;
    }

    private void LoadingAnimation()
    {
        // The modulo keeps the index within the seven frames: counts 0 to 6 show 0 to 6 dots, and
        // count 7 starts again at the empty frame.
        int i = mCount % STRLOAD.Length;
        mLbDot.text = STRLOAD[i];
        ++mCount;
    }

    private void LoadXml()
    {
        StartCoroutine(LoadRemoteXml());
    }

    /// <summary>
    /// First step: a root tag of data sets AppID, Version, Channel and Platform, then
    /// CheckAssetVersion starts. On a network error the alert's callback restarts this same step,
    /// so the chain resumes only after the user confirms.
    /// </summary>
    private IEnumerator CheckGameVersion()
    {
        WWW gwww = new WWW(AssetURI.GetConfigXmlPath());

        Logger.Log("CheckAppVersion " + gwww.url);
        yield return gwww;

        if (!string.IsNullOrEmpty(gwww.error))
        {
            Logger.Log("Error: " + gwww.error);
            Alert alert = Alert.Show("Please check the network", string.Empty, Alert.YES, null, delegate (uint detail)
            {
                StartCoroutine(CheckGameVersion());
            });

            alert.LabelYes = "Confirm";
        }
        else
        {
            SecurityParser parser = new SecurityParser();
            parser.LoadXml(gwww.text);
            SecurityElement security = parser.ToXml();
            if (security.Tag == "data")
            {
                Config.AppID = security.Attribute("appid");
                Config.Version = security.Attribute("version");
                Config.Channel = security.Attribute("channel");
                Config.Platform = security.Attribute("platform");
            }

            StartCoroutine(CheckAssetVersion());
        }

        gwww.Dispose();
        
    }

    /// <summary>
    /// Second step: a dataset root supplies asset path, asset version, hot version and flags; vip
    /// and log are on only when the attribute equals 1, timeout is optional, and int.Parse throws
    /// if version or hot is absent or not numeric.
    /// </summary>
    private IEnumerator CheckAssetVersion()
    {
        WWW vwww = new WWW(AssetURI.GetChannelXmlPath());

        Logger.Log("CheckAssetVersion " + vwww.url);
        yield return vwww;

        if (!string.IsNullOrEmpty(vwww.error))
        {
            Logger.Log("Error: " + vwww.error);
            Alert alert = Alert.Show("Please check the network", string.Empty, Alert.YES, null, delegate (uint detail)
            {
                StartCoroutine(CheckAssetVersion());
            });

            alert.LabelYes = "Confirm";
        }
        else
        {
            SecurityParser parser = new SecurityParser();
            parser.LoadXml(vwww.text);
            SecurityElement security = parser.ToXml();
            if (security.Tag == "dataset")
            {
                Config.AssetPath = security.Attribute("datapath");
                Config.AssetVersion = int.Parse(security.Attribute("version"));
                Config.IsShowVip = security.Attribute("vip") == "1";
                Config.IsLog = security.Attribute("log") == "1";
                Config.hotVersion = int.Parse(security.Attribute("hot"));
                string timeout = security.Attribute("timeout");
                if (timeout != null) Config.Timeout = int.Parse(timeout);
            }

            StartCoroutine(CheckVersion());
        }

        vwww.Dispose();
    }

    /// <summary>
    /// Third step: loads the version bundle and reads Version.xml into the XmlVersion table, then
    /// compares each row with the version stored in PlayerPrefs under the same key.
    /// </summary>
    private IEnumerator CheckVersion()
    {
        WWW www = new WWW(AssetURI.GetVersionPath());

        Logger.Log("CheckVersion " + www.url);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Logger.Log("Error: " + www.error);
            Alert alert = Alert.Show("Please check the network", string.Empty, Alert.YES, null, delegate (uint detail)
            {
                StartCoroutine(CheckVersion());
            });

            alert.LabelYes = "Confirm";
        }
        else
        {
            AssetBundle mab = www.assetBundle;
            TextAsset xml = mab.LoadAsset("Version.xml", typeof(TextAsset)) as TextAsset;
            Dictionary<string, object> dict = ReadXml(xml.text, "XmlVersion");

            if (dict != null) mXmlModel.AddXml("XmlVersion", dict);

            mab.Unload(true);
            www.Dispose();

            Config.DownloadSize = 0;

            // Rows with version 0 or below are never queued. A key never stored is queued as new,
            // and a stored version lower than the row's is queued as a replacement: stored 3
            // against row 5 queues the key and adds its size to DownloadSize, while stored 5
            // against 5 is skipped.
            foreach (string key in dict.Keys)
            {
                XmlVersion vxml = mXmlModel.GetXmlItem<XmlVersion>(key);
                if (vxml.version <= 0) continue;
                if (!PlayerPrefs.HasKey(key))
                {
                    mNeedLoadHot.Add(key);
                    Logger.Log("==Add==<(V" + vxml.version + ") " + key + " >=====");
                    Config.DownloadSize += vxml.size;
                    continue;
                }

                int oldVer = PlayerPrefs.GetInt(key);
                if (oldVer < vxml.version)
                {
                    mNeedLoadHot.Add(key);
                    Config.DownloadSize += vxml.size;
                    Logger.Log("==Rep==< (V" + oldVer + ") " + key + " =>(V" + vxml.version + ") >=====");
                    continue;
                }

                Logger.Log("==Non==< (V" + oldVer + ") " + key + " >=====");
            }

            // With anything to download, the PreNotice module is shown and the flow waits for its
            // DownLoad event; otherwise checking is complete and loading starts directly.
            if (Config.DownloadSize > 0)
            {
                ModuleManager.Show("PreNotice", null, false, true);
                mPreNoticeModel.AddObserver("DownLoad", OnDownLoad);
            }
            else
            {
                Config.IsCheck = true;
                StartCoroutine(LoadInitAsset());
            }
        }
    }

    /// <summary>
    /// Unsubscribes first so the event starts the download only once, then resets mCurSize and
    /// shows the progress bar.
    /// </summary>
    private void OnDownLoad(object data)
    {
        mPreNoticeModel.RemoveObserver("DownLoad", OnDownLoad);
        mCurSize = 0;
        mLbTips.text = GetLabelText("download");
        mProgressBar.gameObject.SetActive(true);
        StartCoroutine(DownloadAsset());
    }

    /// <summary>
    /// Downloads queued bundles one after another. count starts at the queue length and drops for
    /// each key skipped because its stored version already matches, and for each key that downloads
    /// without error; a failed download stays counted. When all are accounted for, checking is
    /// marked done and LoadInitAsset runs; otherwise the whole pass runs again, and keys finished
    /// earlier are then skipped by the version test.
    /// </summary>
    private IEnumerator DownloadAsset()
    {
        int count = mNeedLoadHot.Count;
        foreach (var key in mNeedLoadHot)
        {
            WWW www = AssetManager.LoadBundleFromWeb(key);

            XmlVersion vxml = mXmlModel.GetXmlItem<XmlVersion>(key);
            if (vxml == null || vxml.version <= 0 || PlayerPrefs.GetInt(key) == vxml.version)
            {
                --count;
                continue;
            }

            float size = vxml.size;
            // RefreshBar is called once per bundle with the progress read before the yield, so the
            // bar moves per bundle rather than continuously.
            RefreshBar(www.progress * size);
            yield return www;
            // mCurSize grows by the bundle's size whether or not the download succeeded.
            mCurSize += size;

            if (!string.IsNullOrEmpty(www.error))
            {
                Logger.Log("Error: " + www.error);
                continue;
            }

            // The version stored under the bundle key is what CheckVersion and the skip test
            // compare against on later runs.
            PlayerPrefs.SetInt(key, vxml.version);
            PlayerPrefs.Save();

            www.assetBundle.Unload(true);
            www.Dispose();

            --count;

        }

        if (count <= 0)
        {
            PlayerPrefs.Save();
            Config.IsCheck = true;
            StartCoroutine(LoadInitAsset());
        }
        else
        {
            StartCoroutine(DownloadAsset());
        }
    }

    /// <summary>
    /// Loads the script bundle and hands SLGLibrary.dll.bytes to ScriptManager's LoadLSharp after
    /// waiting one frame; a failed download is only logged, and XML loading follows either way.
    /// </summary>
    private IEnumerator LoadInitAsset()
    {
        mLbTips.text = "Loading";
        mLbSize.text = string.Empty;
        mProgressBar.gameObject.SetActive(false); 

        WWW swww = AssetManager.LoadBundleFromWeb("script");
        yield return swww;

        if (!string.IsNullOrEmpty(swww.error))
        {
            Logger.Log("Error: " + swww.error);
        }
        else
        {
            AssetBundle bundle = swww.assetBundle;
            TextAsset dll = bundle.LoadAsset("SLGLibrary.dll.bytes", typeof(TextAsset)) as TextAsset;
            yield return null;
            ScriptManager.Instance.LoadLSharp(dll, null);

            bundle.Unload(true);
            swww.Dispose();
        }

        LoadXml();
    }

    /// <summary>
    /// Called first with isLanguage true for the language bundle, then again with false for the xml
    /// bundle, after which the Login module opens. Each bundle's Config asset maps asset names to
    /// the type name passed to ReadXml; an entry that fails is logged and the rest continue.
    /// </summary>
    private IEnumerator LoadRemoteXml(bool isLanguage = true)
    {
        WWW www = AssetManager.LoadBundleFromWeb(isLanguage ? "language" : "xml");
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Logger.Log("Error: " + www.error);
            www.Dispose();
            Alert alert = Alert.Show("Please check the network", string.Empty, Alert.YES, null, delegate (uint detail)
            {
                StartCoroutine(LoadRemoteXml(isLanguage));
            });

            alert.LabelYes = "Confirm";
        }
        else
        {
            AssetBundle bundle = www.assetBundle;

            TextAsset textAsset = bundle.LoadAsset("Config", typeof(TextAsset)) as TextAsset;
            ByteReader luaReader = new ByteReader(textAsset);


            Dictionary<string, string> config = luaReader.ReadDictionary();
            foreach (var entry in config)
            {
                try
                {
                    TextAsset xml = bundle.LoadAsset(entry.Key, typeof(TextAsset)) as TextAsset;
                    Dictionary<string, object> dict = ReadXml(xml.text, entry.Value);

                    if (dict != null) mXmlModel.AddXml(entry.Value, dict);
                }
                catch (Exception e)
                {
                    Logger.Log("Error: Load " + entry.Key + ".xml failed!" + e.Message);
                }
            }

            bundle.Unload(true);
            www.Dispose();

            if(isLanguage)
            {
                StartCoroutine(LoadRemoteXml(false));
            }
            else
            {
                ModuleManager.Show("Login", false);
            }
        }
    }

    /// <summary>
    /// Turns an XML document into rows keyed by the first field that GetFields returns. The type is
    /// found by name, and each data child becomes a new instance whose non-array public fields are
    /// filled from same-named attributes. A row whose first attribute is missing or empty is
    /// dropped, and later empty string fields become empty strings. Array fields keep their
    /// constructed length and read numbered attributes, e.g. an int[3] field cost reads cost1 to
    /// cost3. A duplicate key replaces the earlier row.
    /// </summary>
    private Dictionary<string, object> ReadXml(string text, string name)
    {
        Type t = Type.GetType(name);
        if (text == null || text == string.Empty || t == null)
        {
            Logger.Log("Error: Read xml type '" + name + "' failed!!");
            return null;
        }

        Dictionary<string, object> dict = new Dictionary<string, object>();

        FieldInfo[] fields = t.GetFields(BindingFlags.Public | BindingFlags.Instance);

        int count = fields.Length;

        SecurityParser parser = new SecurityParser();
        parser.LoadXml(text);
        SecurityElement security = parser.ToXml();

        foreach (SecurityElement element in security.Children)
        {
            if (element.Tag == "data")
            {
                object value = Activator.CreateInstance(t);
                string key = string.Empty;
                for (int i = 0; i < count; i++)
                {

                    Type att = fields[i].FieldType;
                    if (!att.IsArray)
                    {

                        string attStr = element.Attribute(fields[i].Name);
                        if (attStr != null && attStr != string.Empty)
                        {
                            try
                            {
                                object o = TypeHelper.ChangeType(attStr, att);
                                fields[i].SetValue(value, o);
                            }
                            catch
                            {
                                Logger.Log("Warning: Type '" + t.Name + "'  Name '" + fields[i].Name + "'  set value failed!!");
                            }

                            // The key is the raw attribute text, taken even if converting it to
                            // the field type failed.
                            if (i == 0)
                            {
                                key = attStr;
                            }
                        }
                        else
                        {
                            if (i == 0)
                            {
                                break;
                            }
                            else
                            {
                                if (att.Name == "String") fields[i].SetValue(value, string.Empty);
                            }
                        }

                    }
                    else
                    {
                        object oArrty = fields[i].GetValue(value);
                        if (oArrty is int[])
                        {
                            int[] iArrty = oArrty as int[];
                            for (int j = 1; j <= iArrty.Length; j++)
                            {
                                string attStr = element.Attribute(fields[i].Name + j);
                                if (attStr != null && attStr != string.Empty)
                                {
                                    iArrty[j - 1] = int.Parse(attStr);
                                }
                            }
                        }
                        else if (oArrty is string[])
                        {
                            string[] sArrty = oArrty as string[];
                            for (int j = 1; j <= sArrty.Length; j++)
                            {
                                sArrty[j - 1] = element.Attribute(fields[i].Name + j);
                            }
                        }
                    }
                }

                if (key != string.Empty) dict[key] = value;
            }
        }

        return dict;
    }

    /// <summary>
    /// Shows done and total sizes divided by 1024 with two decimals and an M suffix, and sets the
    /// bar to their ratio; e.g. mCurSize 2048, progress 512 and DownloadSize 10240 give
    /// 2.50M/10.00M and 0.25.
    /// </summary>
    private void RefreshBar(float progress)
    {
        mLbSize.text = ((progress + mCurSize) / 1024).ToString("0.00") + "M" + "/" + (Config.DownloadSize / 1024).ToString("0.00") + "M";
        float f = (progress + mCurSize) / (Config.DownloadSize);
        mProgressBar.value = f;
    }

    /// <summary>
    /// Used on the IsCheck path: asks GlobalModel to initialize data and continues on its Complete
    /// event, whose handler removes the observer so it runs once.
    /// </summary>
    private void OnLoadXmlComplete()
    {
        mGlobalModel = ModelManager.GetModel<GlobalModel>();
        mGlobalModel.AddObserver("Complete", OnLoadDataComplete);
        mGlobalModel.DoInitializeData();
    }

    private void OnLoadDataComplete(object data)
    {
        mGlobalModel.RemoveObserver("Complete", OnLoadDataComplete);

        OnLoadModuleComplete();
    }

    /// <summary>
    /// Shows the cloud transition and, in its callback, loads the City module, adds it as a popup
    /// and hides this loading module.
    /// </summary>
    private void OnLoadModuleComplete()
    {
        CloudAlert.Show(delegate () {

            AssetManager.LoadModule("City", delegate (object module)
            {
                PopupManager.AddPopup(module as GameObject, false, false, null);
                ModuleManager.Hide(gameObject, true);
            });

        }, false, null, 0.7f);
    }
}
