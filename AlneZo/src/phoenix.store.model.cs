/*
 * Loads the store configuration: the stored JSON, or a built-in default when none is stored, is
 * saved back, parsed into data and flattened into static fields. Enabled packs become matching
 * comma-joined Store and StoreOffContent strings, prices and rewards fall back to their defaults
 * one by one, the daily rewards come from one comma string, and CoinManager.Reset runs last, after
 * every field is set.
 */
using AlneZo;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class PhoenixStoreModel
{
    #region Store Data
    /// <summary>
    /// Mirrors the store JSON; every number and flag is held as a string and converted in SetData.
    /// </summary>
    [System.Serializable]
    public struct RootStoreObject
    {
        public StoreSystem[] Store;
        public string DefaultCoins;
        public string VideoCoins;
        public string ReviveCoin;
        public string Coin;
        public Data DailyReward;
        [System.Serializable]
        public struct Data
        {
            public string Reward;
            public string Message;
            public string Time;
        }
        [System.Serializable]
        public struct StoreSystem
        {
            public string Type;
            /// <summary>
            /// May carry a bonus as base+extra, such as 200+50, passed unchanged into Store.
            /// </summary>
            public string Coins;
            public string DailyMultiply;
            public string PerOffContent;
        }
    }

    /// <summary>
    /// Holds the last parsed JSON, with disabled packs still in its Store array.
    /// </summary>
    public static RootStoreObject data;
    private static string Default_DefaultCoins = DefaultValues.Int();
    private static string Default_VideoCoins = 100.ToString();
    private static string Default_ReviveCoin = DefaultValues.Int();
    private static string Default_Character = DefaultValues.Int();
    private static string Default_Coin = 5.ToString();
    private static string Default_DailyRewardMessage = "Store Reward";
    private static string Default_DailyRewardTime = 0.ToString();
    internal static string Store = string.Empty;
    /// <summary>
    /// coin is what each Tomato pickup adds in PlayerController; it is 5 until SetData runs.
    /// </summary>
    internal static int DefaultCoins = 0, VideoCoins = 0, ReviveCoin = 0, coin = 5;
    internal static string StoreOffContent = string.Empty;
    internal static string DailyRewardMessage = string.Empty;
    /// <summary>
    /// Read from the DailyReward Time text, defaulting to 0.
    /// </summary>
    internal static int DailyRewardTime = 0;
    internal static List<string> DailySystemList = new List<string>();
    /// <summary>
    /// Seven daily amounts, one comma string split in SetData.
    /// </summary>
    private static string Default_DailyRewardSystem = "100,200,300,400,500,800,1000";
    /// <summary>
    /// Seven coin packs, one for each coin bundle the IAP catalogue sells (PhoenixIAPModel.SetData
    /// reads one entry a bundle).
    /// </summary>
    private static string Default_StoreSystem = string.Join(",", new[] { "100", "200+50", "500+100", "1000+250", "2500+500", "5000+1500", "10000+5000" }.Select(c => @"{""Type"":""true"",""Coins"":""" + c + @""",""DailyMultiply"":""1"",""PerOffContent"":""Offer""}"));
    /// <summary>
    /// Static fields initialize in textual order, so every Default_ field this string reads must
    /// stay above it. The Store array holds the default packs, and every value is a quoted string.
    /// </summary>
    private static string DefaultString = @"{""Store"":[" + Default_StoreSystem + @"],""DefaultCoins"":""" + Default_DefaultCoins + @""",""VideoCoins"":""" + Default_VideoCoins + @""",""ReviveCoin"":""" + Default_ReviveCoin + @""",""Coin"":""" + Default_Coin + @""",""DailyReward"":{""Reward"":""" + Default_DailyRewardSystem + @""",""Message"":""" + Default_DailyRewardMessage + @""",""Time"":""" + Default_DailyRewardTime + @"""}}";

    public static void SetData()
    {
        string data = DatabaseScript.GetDataWithoutKey(PlayerPrefsKey.store_details, string.Empty);
        if (data == string.Empty) data = DefaultString;
        DatabaseScript.SetDataWithoutKey(PlayerPrefsKey.store_details, data, true);
        PhoenixStoreModel.data = JsonUtility.FromJson<RootStoreObject>(data);

        #region
        // Cleared so a repeat call rebuilds the list; StoreOffContent is only replaced when an
        // enabled pack is found.
        Store = string.Empty;
        for (int i = 0; i < PhoenixStoreModel.data.Store.Length; i++)
        {
            // Only a Type equal to "False", the text of false.ToString(), is skipped; the default
            // packs say "true", so all seven give Store
            // "100,200+50,500+100,1000+250,2500+500,5000+1500,10000+5000".
            if (PhoenixStoreModel.data.Store[i].Type != false.ToString())
            {
                // The first pack starts both strings and later ones add a comma first, so the two
                // lists match by index.
                if (Store == string.Empty)
                {
                    Store = PhoenixStoreModel.data.Store[i].Coins;
                    StoreOffContent = PhoenixStoreModel.data.Store[i].PerOffContent;
                }
                else
                {
                    Store += "," + PhoenixStoreModel.data.Store[i].Coins;
                    StoreOffContent += "," + PhoenixStoreModel.data.Store[i].PerOffContent;
                }
            }
        }
        DefaultCoins = DefaultValues.Int(PhoenixStoreModel.data.DefaultCoins, Default_DefaultCoins);
        VideoCoins = DefaultValues.Int(PhoenixStoreModel.data.VideoCoins, Default_VideoCoins);
        ReviveCoin = DefaultValues.Int(PhoenixStoreModel.data.ReviveCoin, Default_ReviveCoin);

        // DailySystemList is refilled on each call. The default string yields seven entries, 100
        // through 1000.
        DailySystemList.Clear();
        // Split keeps empty parts, so an empty Reward gives one empty entry.
        string[] DailyReward = PhoenixStoreModel.data.DailyReward.Reward.Split(',');
        for (int i = 0; i < DailyReward.Length; i++)
        {
            DailySystemList.Add(DailyReward[i]);
        }

        coin = DefaultValues.Int(PhoenixStoreModel.data.Coin, Default_Coin);
        DailyRewardMessage = DefaultValues.String(PhoenixStoreModel.data.DailyReward.Message, Default_DailyRewardMessage);
        DailyRewardTime = DefaultValues.Int(PhoenixStoreModel.data.DailyReward.Time, Default_DailyRewardTime);

        Singleton<AlneZo.CoinManager>.Instance.Reset();
        #endregion
    }
    #endregion
}
