/*
 * Loads the remove-ads popup settings: the stored JSON, or a built-in default when none is stored,
 * is saved back and parsed, and the Android block or, on every other platform, the iOS block fills
 * the static delay, game counter and show flag, each falling back to its platform default.
 */
using AlneZo;
using UnityEngine;

public class PhoenixRemoveAdsPopModel : MonoBehaviour
{
    #region Remove Ads Pop

    private static string Android_MiniSec = DefaultValues.Int(-1), Android_GameCounter = DefaultValues.Int();
    private static bool Android_isShow = false;
    private static string iOS_MiniSec = DefaultValues.Int(-1), iOS_GameCounter = DefaultValues.Int();
    private static bool iOS_isShow = true;
    /// <summary>
    /// Every value, flags included, is a quoted lower-case string to match the string fields of
    /// Data; the defaults it reads must stay declared above it.
    /// </summary>
    private static string DefaultString = @"{""Android"":{""MiniSec"":""" + Android_MiniSec + @""",""GameCounter"":""" + Android_GameCounter + @""",""isShow"":""" + Android_isShow.ToString().ToLower() + @"""},""iOS"":{""MiniSec"":""" + iOS_MiniSec + @""",""GameCounter"":""" + iOS_GameCounter + @""",""isShow"":""" + iOS_isShow.ToString().ToLower() + @"""}}";
    [System.Serializable]
    public struct RootRemovePopObject
    {
        public Data Android;
        public Data iOS;
        [System.Serializable]
        public struct Data
        {
            public string MiniSec;
            public string GameCounter;
            public string isShow;
        }
    }
    /// <summary>
    /// Zero and false until SetData runs.
    /// </summary>
    internal static int RemoveAdsPopupShowInSec = 0, GameCounter = 0;
    internal static bool isShow = false, isRemovePopUpShow = false;

    public static void SetData()
    {
        string data = DatabaseScript.GetDataWithoutKey(PlayerPrefsKey.removeads_details, string.Empty);
        if (data == string.Empty) data = DefaultString;
        // Saved on every call, so the first run stores the default.
        DatabaseScript.SetDataWithoutKey(PlayerPrefsKey.removeads_details, data, true);
        RootRemovePopObject root = JsonUtility.FromJson<RootRemovePopObject>(data);

        if (Application.platform == RuntimePlatform.Android)
        {
            RemoveAdsPopupShowInSec = DefaultValues.Int(root.Android.MiniSec, Android_MiniSec);
            GameCounter = DefaultValues.Int(root.Android.GameCounter, Android_GameCounter);
            // The fallback is the lower-case text the JSON uses.
            isShow = DefaultValues.Bool(root.Android.isShow, Android_isShow.ToString().ToLower());
        }
        else
        {
            RemoveAdsPopupShowInSec = DefaultValues.Int(root.iOS.MiniSec, iOS_MiniSec);
            GameCounter = DefaultValues.Int(root.iOS.GameCounter, iOS_GameCounter);
            isShow = DefaultValues.Bool(root.iOS.isShow, iOS_isShow.ToString().ToLower());
        }
    }
    #endregion
}
