// Layout of the game's files.
// Downloads, under AssetURI.Root (base URL set by the host, e.g. "http://host:port/assets/"):
//   config.xml          <data appid version channel platform/>              GetConfigXmlPath
//   channel.xml         <dataset datapath version ...> with the server list  GetChannelXmlPath
//   bundles/version/    bundle (a folder) holding Version.xml                GetVersionPath
//   bundles/<name>/     every other bundle: asset (type 1), xml (type 2: "language", "xml"),
//                       hero (type 3), and "script" with SLGLibrary.dll.bytes
//                       GetAssetBundlePath, GetXmlBundlePath, GetHeroBundlePath (version goes in "?ver=")
//   bundles/language/<Config.Language>/   the "language" bundle in the chosen language (ids of XmlLangue)
// Local views and art (Resources paths, no extension):
//   Modules/<module>/<name>     a module's views; its main view is Modules/<name>/<name>   GetModulePath
//   Backgrounds/<name>          GetBackgroundPath
//   Audio/<folder>/<name>       GetAudioPath ("Music", "Guide", sound folders)
//   Heroes/<id>                 GetHeroBodyPath (hero body pictures)
//   Skills/<type>/<name>        GetSkillPath (+ "/" + effect name)
//   Buffs/<name>                GetBuffPath
//   Animations/<folder>/<name>  GetAnimationPath ("Hero", "p<id>")

/// <summary>
/// Builds the addresses of downloads and local resources (layout above).
/// </summary>
public class AssetURI
{
    private static string mRoot = string.Empty;

    /// <summary>
    /// Base URL of downloads; a missing trailing "/" is added.
    /// </summary>
    public static string Root
    {
        get { return mRoot; }
        set { mRoot = string.IsNullOrEmpty(value) || value.EndsWith("/") ? (value ?? string.Empty) : value + "/"; }
    }

    public static string GetConfigXmlPath()
    {
        return Root + "config.xml";
    }

    public static string GetChannelXmlPath()
    {
        return Root + "channel.xml";
    }

    public static string GetVersionPath()
    {
        return Root + "bundles/version";
    }

    /// <summary>
    /// The version goes in the query the caller adds, not in the path.
    /// </summary>
    public static string GetAssetBundlePath(string name, int version)
    {
        return Root + "bundles/" + name;
    }

    public static string GetXmlBundlePath(string name, int version)
    {
        return Root + "bundles/" + (name == "language" ? name + "/" + Config.Language : name);
    }

    public static string GetHeroBundlePath(string id, int version)
    {
        return Root + "bundles/" + id;
    }

    /// <summary>
    /// GetModulePath("Login") is the module's main view "Modules/Login/Login";
    /// GetModulePath("Login", "view/Account") is "Modules/Login/view/Account".
    /// </summary>
    public static string GetModulePath(string module, string name = null)
    {
        return "Modules/" + module + "/" + (string.IsNullOrEmpty(name) ? module : name);
    }

    public static string GetBackgroundPath(string name)
    {
        return "Backgrounds/" + name;
    }

    public static string GetAudioPath(string folder, string name)
    {
        return "Audio/" + folder + "/" + name;
    }

    public static string GetHeroBodyPath(string id)
    {
        return "Heroes/" + id;
    }

    public static string GetSkillPath(string type)
    {
        return "Skills/" + type;
    }

    public static string GetBuffPath(string name)
    {
        return "Buffs/" + name;
    }

    public static string GetAnimationPath(string folder, string name)
    {
        return "Animations/" + folder + "/" + name;
    }
}
