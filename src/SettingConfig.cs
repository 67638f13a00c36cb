using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's on/off settings, kept in PlayerPrefs as "Setting_<key>" (1/0). Keys are the flag
/// names below or XmlSetConfig keys. Music, sound, push and every gold-spending confirmation are
/// on until turned off; other keys default to on.
/// </summary>
public class SettingConfig
{
    private const string PREFIX = "Setting_";

    private static Dictionary<string, bool> mValues = new Dictionary<string, bool>();

    public static bool isOpenMusic { get { return GetSetting("isOpenMusic"); } set { changeSet("isOpenMusic", value); AudioManager.GetInstance().IsMusic = value; } }
    public static bool isOpenSound { get { return GetSetting("isOpenSound"); } set { changeSet("isOpenSound", value); AudioManager.GetInstance().IsSound = value; } }
    public static bool isOpenPush { get { return GetSetting("isOpenPush"); } set { changeSet("isOpenPush", value); } }
    /// <summary>Ask before spending gold.</summary>
    public static bool isOpenGold { get { return GetSetting("isOpenGold"); } set { changeSet("isOpenGold", value); } }
    public static bool isGoldMine { get { return GetSetting("isGoldMine"); } set { changeSet("isGoldMine", value); } }
    public static bool isGoldOrder { get { return GetSetting("isGoldOrder"); } set { changeSet("isGoldOrder", value); } }
    public static bool isGoldTrainCD { get { return GetSetting("isGoldTrainCD"); } set { changeSet("isGoldTrainCD", value); } }
    public static bool isGoldGetMaterial { get { return GetSetting("isGoldGetMaterial"); } set { changeSet("isGoldGetMaterial", value); } }
    public static bool isGoldNewProcess { get { return GetSetting("isGoldNewProcess"); } set { changeSet("isGoldNewProcess", value); } }

    public static bool GetSetting(string key)
    {
        bool value;
        if (!mValues.TryGetValue(key, out value))
        {
            value = !PlayerPrefs.HasKey(PREFIX + key) || PlayerPrefs.GetInt(PREFIX + key) != 0;
            mValues[key] = value;
        }
        return value;
    }

    public static void changeSet(string key, bool value)
    {
        mValues[key] = value;
        PlayerPrefs.SetInt(PREFIX + key, value ? 1 : 0);
    }

    /// <summary>
    /// Writes the settings to disk.
    /// </summary>
    public static void SaveAll()
    {
        foreach (KeyValuePair<string, bool> pair in mValues)
        {
            PlayerPrefs.SetInt(PREFIX + pair.Key, pair.Value ? 1 : 0);
        }
        PlayerPrefs.Save();
    }
}
