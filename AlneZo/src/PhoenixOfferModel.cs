/*
 * Loads the coin offer from the stored "offer_details" settings. The multiplier, message and end
 * ticks are shared by both platforms; only the show switch is per platform. SetData uses the
 * built-in default when nothing is stored and writes the chosen text back before parsing it.
 */
using System;
using AlneZo;
using UnityEngine;

/// <summary>
/// The coin offer from the stored "offer_details" JSON, else the built-in default (no offer).
/// ValidOffer is the offer's end as DateTime ticks.
/// </summary>
public class PhoenixOfferModel : MonoBehaviour
{
    [Serializable]
    public struct RootOfferObject
    {
        public string Multiplycoin;
        public string Message;
        public string ValidOffer;
        public Data Android;
        public Data iOS;

        [Serializable]
        public struct Data
        {
            public string isShow;
        }
    }

    private static string Default_Multiplycoin = 2.ToString();
    private static string Default_Message = "Double coins on every pack!";
    private static string DefaultString = "{\"Multiplycoin\":\"" + Default_Multiplycoin + "\",\"Message\":\"" + Default_Message + "\",\"ValidOffer\":\"\",\"Android\":{\"isShow\":\"true\"},\"iOS\":{\"isShow\":\"true\"}}";

    /// <summary>
    /// Starts at 2 before SetData runs, matching the default multiplier.
    /// </summary>
    internal static int Multiplycoin = 2;
    internal static string Message = string.Empty;
    internal static string ValidOffer = string.Empty;
    internal static bool IsThisPlatformShow;

    public static void SetData()
    {
        string data = DatabaseScript.GetDataWithoutKey("offer_details", string.Empty);
        if (data == string.Empty) data = DefaultString;
        DatabaseScript.SetDataWithoutKey("offer_details", data, true);
        RootOfferObject root = JsonUtility.FromJson<RootOfferObject>(data);

        // An unparseable multiplier falls back to 2, and a null or empty message falls back to the
        // default message.
        Multiplycoin = DefaultValues.Int(root.Multiplycoin, Default_Multiplycoin);
        Message = DefaultValues.String(root.Message, Default_Message);
        // The ticks are not parsed here; they stay as text, and a missing value becomes empty.
        ValidOffer = root.ValidOffer ?? string.Empty;
        // The one-argument Bool falls back to false, so a missing or unparseable isShow hides the
        // offer on this platform.
        IsThisPlatformShow = DefaultValues.Bool(Application.platform == RuntimePlatform.Android ? root.Android.isShow : root.iOS.isShow);
    }
}
