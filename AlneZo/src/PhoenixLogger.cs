/*
 * Decides from a stored JSON setting whether diagnostic messages are printed, and offers
 * warning-level and error-level print helpers gated by that decision. SetData must run before
 * logging is expected. It loads the setting, falls back to a built-in default when none is stored,
 * writes the result back and sets the two static flags. Device-level logging is switched on only
 * when this device's ID appears in the configured list.
 */
using UnityEngine;
using WebP;

using UnityEngine.UI;
using AlneZo;

public class PhoenixLogger : MonoBehaviour
{
    internal static bool IsDeviceLog;
    internal static bool IsFullLog;

    public static RootTestingDeviceObject dataTesting;

    static string DefaultString = "{\"IsDeviceLog\":\"false\",\"IsFullLog\":\"false\",\"Devices\":[{\"Id\":\"vimal\"}]}";

    public static void SetData()
    {
        string data = DatabaseScript.GetDataWithoutKey("RootTestingDevice");
        // An empty stored value means nothing was saved yet. The default is then written back, so
        // the key exists on later runs.
        if (data == string.Empty)
        {
            data = DefaultString;
        }

        DatabaseScript.SetDataWithoutKey("RootTestingDevice", data);

        dataTesting = JsonUtility.FromJson<RootTestingDeviceObject>(data);

        bool isPrint = false;

        // The flags arrive as strings in the JSON and are converted here.
        IsDeviceLog = AlneZo.DefaultValues.Bool(dataTesting.IsDeviceLog);
        IsFullLog = AlneZo.DefaultValues.Bool(dataTesting.IsFullLog);

        // When full logging is on, the device list is skipped and IsDeviceLog ends false.
        // PhoenixLog still prints, because IsFullLog alone is enough.
        if (!IsFullLog && IsDeviceLog)
        {
            for (int i = 0; i < dataTesting.Devices.Length; i++)
            {
                if (GetDeviceID() == dataTesting.Devices[i].Id)
                {
                    isPrint = true;
                    break;
                }
            }
        }

        IsDeviceLog = isPrint;
    }

    public static void PhoenixLog(string message)
    {
        if (IsFullLog || IsDeviceLog)
        {
            Debug.LogWarning("Phoenix Log : " + message);
        }
    }

    public static void PhoenixError(string message)
    {
        if (IsFullLog || IsDeviceLog)
        {
            Debug.LogError("Phoenix Log : " + message);
        }
    }

    public static string GetDeviceID()
    {
        // Android returns the secure android_id setting via JNI. Other players return a fixed ID,
        // and the editor returns "editor", so listing "editor" in Devices enables device logging
        // inside the editor.
        if (!Application.isEditor)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");

                AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
                return secure.CallStatic<string>("getString", contentResolver, "android_id");
            }
            else
            {
                return "12345";
            }
        }
        else
        {
            return "editor";
        }
    }

    /// <summary>
    /// Field names must match the JSON keys for JsonUtility. All values are strings, which is why
    /// SetData converts the flags.
    /// </summary>
    [System.Serializable]
    public struct RootTestingDeviceObject
    {
        public string IsDeviceLog;
        public string IsFullLog;
        public Data[] Devices;

        [System.Serializable]
        public struct Data
        {
            public string Id;
        }
    }

}
