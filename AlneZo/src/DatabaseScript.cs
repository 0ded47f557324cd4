using UnityEngine;

/// <summary>
/// The game's key/value storage. Named keys come from PhoenixDatabaseKey.DatabaseKey; the remote
/// settings and the models also store values under their own string keys.
/// </summary>
public static class DatabaseScript
{
    public static string GetData(PhoenixDatabaseKey.DatabaseKey key, string defaultValue = "")
    {
        return GetDataWithoutKey(key.ToString(), defaultValue);
    }

    public static void SetData(PhoenixDatabaseKey.DatabaseKey key, string value, bool isSave = false)
    {
        SetDataWithoutKey(key.ToString(), value, isSave);
    }

    public static string GetDataWithoutKey(string key, string defaultValue = "")
    {
        return PhoenixDBPlayerPrefs.HasKey(key) ? PhoenixDBPlayerPrefs.GetString(key) : defaultValue;
    }

    /// <summary>
    /// isSave writes the stored values through at once, as a later crash must not lose them.
    /// </summary>
    public static void SetDataWithoutKey(string key, string value, bool isSave = false)
    {
        PhoenixDBPlayerPrefs.SetString(key, value);
        if (isSave)
        {
            PhoenixDBPlayerPrefs.Save();
        }
    }
}

/// <summary>
/// The keys DatabaseScript stores the game's own state under.
/// </summary>
public class PhoenixDatabaseKey
{
    public enum DatabaseKey
    {
        KAppInstalledDate,
        KAppInstalledTime,
        KAppUpdatedTime,
        KAPICallToday,
        KMApiLastTime,
        KCurrentVersion,
        KIsAdsShow,
        KIsFirstPurchaseDone,
        KIsUnlockAllObject,
        KRateUsVersion,
        KPhoenixAdsBlockTime,
        KInterSkipLoadSec,
        KLocalNotiAndroidId,
        KLocalNotiAndroidWeekId,
        KActivePlayer
    }
}

/// <summary>
/// PlayerPrefs under the game's own name, for DatabaseScript and PhoenixDBDataManager.
/// </summary>
public static class PhoenixDBPlayerPrefs
{
    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key, string.Empty);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }
}
