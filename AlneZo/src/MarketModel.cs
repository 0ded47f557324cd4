using System;
using AlneZo;
using UnityEngine;

/// <summary>
/// The promoted app whose users are tracked (MarketingScript): its bundle id and the folder of
/// the shared apps file, from the stored "market_details" JSON, else the built-in default (none).
/// </summary>
public class MarketModel : MonoBehaviour
{
    [Serializable]
    public struct RootMarketObject
    {
        public Data Android;
        public Data iOS;

        [Serializable]
        public struct Data
        {
            public string BundleId;
            public string FolderName;
        }
    }

    private static string Default_FolderName = "PhoenixGames";
    private static string DefaultString = "{\"Android\":{\"BundleId\":\"\",\"FolderName\":\"" + Default_FolderName + "\"},\"iOS\":{\"BundleId\":\"\",\"FolderName\":\"" + Default_FolderName + "\"}}";

    internal static string Download_BundleId = string.Empty;
    internal static string Download_FolderName = Default_FolderName;

    /// <summary>Empty until checked; then the text of whether the promoted app is installed.</summary>
    internal static string alreadyCheckpackage = string.Empty;

    public static void SetData()
    {
        SetMarketBundleId();
        DatabaseScript.SetDataWithoutKey("market_details", Stored(), true);
    }

    /// <summary>
    /// Reads the bundle id from what is stored, as the start-up needs it before the settings load.
    /// </summary>
    public static void SetMarketBundleId()
    {
        RootMarketObject root = JsonUtility.FromJson<RootMarketObject>(Stored());
        RootMarketObject.Data d = Application.platform == RuntimePlatform.Android ? root.Android : root.iOS;
        Download_BundleId = DefaultValues.String(d.BundleId, string.Empty);
        Download_FolderName = DefaultValues.String(d.FolderName, Default_FolderName);
    }

    private static string Stored()
    {
        string data = DatabaseScript.GetDataWithoutKey("market_details", string.Empty);
        return data == string.Empty ? DefaultString : data;
    }
}

/// <summary>
/// The shared apps file: which of the publisher's apps ran on this device, and when.
/// </summary>
[Serializable]
public class MarketDownloadRootObject
{
    public Apps1[] Apps;
}

[Serializable]
public struct Apps1
{
    public string App;
    public string Date;
}
