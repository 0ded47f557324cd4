using System;
using AlneZo;
using UnityEngine;

/// <summary>
/// The newest published version from the stored "version_details" JSON, else the built-in default
/// (none), with the message that tells the user about it.
/// </summary>
public class VersionModel : MonoBehaviour
{
    [Serializable]
    public struct RootVersionObject
    {
        public Data Android;
        public Data iOS;

        [Serializable]
        public struct Data
        {
            public string Version;
            public string Message;
        }
    }

    private static string Default_Message = "A new version is available. Update now?";
    private static string DefaultString = "{\"Android\":{\"Version\":\"\",\"Message\":\"" + Default_Message + "\"},\"iOS\":{\"Version\":\"\",\"Message\":\"" + Default_Message + "\"}}";

    internal static string LatestVersion = string.Empty;
    internal static string Message = Default_Message;

    public static void SetData()
    {
        string data = DatabaseScript.GetDataWithoutKey("version_details", string.Empty);
        if (data == string.Empty) data = DefaultString;
        DatabaseScript.SetDataWithoutKey("version_details", data, true);
        RootVersionObject root = JsonUtility.FromJson<RootVersionObject>(data);
        RootVersionObject.Data d = Application.platform == RuntimePlatform.Android ? root.Android : root.iOS;
        LatestVersion = d.Version ?? string.Empty;
        Message = DefaultValues.String(d.Message, Default_Message);
    }

    /// <summary>True when LatestVersion is a version above the running one.</summary>
    internal static bool IsNewerThanRunning()
    {
        Version latest, running;
        return Version.TryParse(LatestVersion, out latest) && Version.TryParse(Application.version, out running) && latest > running;
    }
}
