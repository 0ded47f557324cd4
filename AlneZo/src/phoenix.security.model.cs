/*
 * Reads the stored block list and, on Android, sets isCheat when any listed package is installed,
 * then reads IsFull. With nothing stored both flags keep their values, and on other platforms the
 * package check returns false.
 */
using AlneZo;
using UnityEngine;

public class PhoenixSecurityModel : MonoBehaviour
{
    #region cheat app

    [System.Serializable]
    public struct RootSecurityObject
    {
        public string IsFull;
        public Bundle[] Bundles;
        [System.Serializable]
        public struct Bundle
        {
            public string App;
        }
    }
    internal static bool isCheat = false, isFull;
    public static void SetData()
    {
        string data = DatabaseScript.GetDataWithoutKey(PlayerPrefsKey.block_details, string.Empty);
        if (data != string.Empty)
        {
            RootSecurityObject root = JsonUtility.FromJson<RootSecurityObject>(data);

            for (int i = 0; i < root.Bundles.Length; i++)
            {
                // Empty or missing App entries are skipped.
                if (!string.IsNullOrEmpty(root.Bundles[i].App))
                {

                    // Each listed bundle rescans every installed package.
                    if (checkClickPackageAppIsPresent(root.Bundles[i].App) == true)
                    {
                        isCheat = true;
                        // One installed match is enough.
                        break;
                    }
                }
            }

            // Falls back to the text of false, "False".
            isFull = AlneZo.DefaultValues.Bool(root.IsFull, false.ToString());
        }
    }
    public static bool checkClickPackageAppIsPresent(string bundle)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The current activity's PackageManager lists installed packages with flags 0, and
            // each packageName is compared in full with the requested id.
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
            AndroidJavaObject appList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);

            // The size is read once, before the loop.
            int appCount = appList.Call<int>("size");

            for (int i = 0; i < appCount; i++)
            {
                AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get", i);
                string packageNew = appInfo.Get<string>("packageName");

                if (packageNew.CompareTo(bundle) == 0)
                {
                    return true;
                }
            }
        }
        return false;
    }
    #endregion
}
