// Stand-in for the platform sign-in / billing SDK (the native channel bridge): it signs in as a
// guest account of this device, answers every payment as unpaid, and only logs tracking and extra
// calls; binding the guest account to a channel is remembered on the device. Not the real SDK.
using UnityEngine;

/// <summary>Analytics events passed to PlatformManager.Tracking.</summary>
public enum TrackType
{
    CREATE_USER
}

/// <summary>
/// Platform SDK bridge. Login answers at once through Callback("Sdk_Login", ASObject) with the
/// device's guest account: p_uid (kept in PlayerPrefs "platform_guest_uid", made on first use),
/// p_name and platform_id (Config.Platform); LoginModel adds userName/passWord/domin_name and
/// sends it as the (99,1) login request.
/// </summary>
public class PlatformManager
{
    private const string GuestKey = "platform_guest_uid";
    private const string BoundKey = "platform_bound";
    private static PlatformManager sInstance;

    /// <summary>Receives the SDK's answers: (type such as "Sdk_Login", data).</summary>
    public TypeEventHandler Callback;

    public static PlatformManager GetInstance()
    {
        if (sInstance == null) sInstance = new PlatformManager();
        return sInstance;
    }

    public void Initialize()
    {
        Logger.Log("PlatformManager.Initialize (stand-in)");
    }

    public void Login(string arg)
    {
        string uid = PlayerPrefs.GetString(GuestKey);
        if (string.IsNullOrEmpty(uid))
        {
            uid = "guest" + System.Guid.NewGuid().ToString("N").Substring(0, 12);
            PlayerPrefs.SetString(GuestKey, uid);
            PlayerPrefs.Save();
        }
        Logger.Log("PlatformManager.Login(" + arg + ") guest " + uid);
        ASObject data = new ASObject();
        data["p_uid"] = uid;
        data["p_name"] = uid;
        data["platform_id"] = Config.Platform;
        if (Callback != null) Callback("Sdk_Login", data);
    }

    /// <summary>
    /// Billing: no store here, so every order is answered unpaid at once through
    /// Callback("Sdk_Pay", {status = 0, plus the order's fields}); nothing is granted.
    /// </summary>
    public void Pay(ASObject order)
    {
        Logger.Log("PlatformManager.Pay " + order["pid"] + " unpaid");
        ASObject data = new ASObject();
        foreach (string key in order.Keys) data[key] = order[key];
        data["status"] = 0;
        if (Callback != null) Callback("Sdk_Pay", data);
    }

    /// <summary>
    /// Account binding: binds this device's guest account to channel (kept in PlayerPrefs
    /// "platform_bound") and answers at once through Callback("Sdk_Bind", {p_uid, channel, status = 1}).
    /// </summary>
    public void Bind(string channel)
    {
        Logger.Log("PlatformManager.Bind " + channel);
        PlayerPrefs.SetString(BoundKey, channel);
        PlayerPrefs.Save();
        ASObject data = new ASObject();
        data["p_uid"] = PlayerPrefs.GetString(GuestKey);
        data["channel"] = channel;
        data["status"] = 1;
        if (Callback != null) Callback("Sdk_Bind", data);
    }

    /// <summary>The channel the guest account is bound to, null while unbound.</summary>
    public string BoundChannel
    {
        get { return PlayerPrefs.HasKey(BoundKey) ? PlayerPrefs.GetString(BoundKey) : null; }
    }

    public void Tracking(TrackType type)
    {
        Logger.Log("PlatformManager.Tracking " + type);
    }

    public void ExtraFunction(string name)
    {
        Logger.Log("PlatformManager.ExtraFunction " + name);
    }
}
