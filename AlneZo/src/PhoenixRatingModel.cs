using System;
using AlneZo;
using UnityEngine;

/// <summary>
/// The compulsory rating from the stored "rating_details" JSON, else the built-in default:
/// CompulsorySec is how long after install (and after an update) a round needs the game rated.
/// </summary>
public class PhoenixRatingModel : MonoBehaviour
{
    [Serializable]
    public struct RootRatingObject
    {
        public Data Android;
        public Data iOS;

        [Serializable]
        public struct Data
        {
            public string CompulsorySec;
        }
    }

    private static string Default_CompulsorySec = 259200.ToString();
    private static string DefaultString = "{\"Android\":{\"CompulsorySec\":\"" + Default_CompulsorySec + "\"},\"iOS\":{\"CompulsorySec\":\"" + Default_CompulsorySec + "\"}}";

    internal static int CompulsorySec = 259200;
    internal static bool isThisTimeSkipRating;

    public static void SetData()
    {
        string data = DatabaseScript.GetDataWithoutKey("rating_details", string.Empty);
        if (data == string.Empty) data = DefaultString;
        DatabaseScript.SetDataWithoutKey("rating_details", data, true);
        RootRatingObject root = JsonUtility.FromJson<RootRatingObject>(data);
        CompulsorySec = DefaultValues.Int(Application.platform == RuntimePlatform.Android ? root.Android.CompulsorySec : root.iOS.CompulsorySec, Default_CompulsorySec);
    }
}
