/*
 * Loads character unlock settings from a stored JSON string, or from a built-in default, and
 * applies them to each CharacterManager in CharacterScript.Instance.CharInfo. The static fields
 * hold the values of the entry being processed, so IsOffer and isCheckCharacterOffer judge the
 * current loop entry. Offer state can force a character unlocked. When an offer applies and the
 * high score is below unlockValue, the sky skin is reset to the first character.
 */
using System;
using AlneZo;
using UnityEngine;

public class PhoenixCharacterModel : MonoBehaviour
{
    /// <summary>
    /// Used when storage holds nothing and for every CharInfo slot past the end of the stored list.
    /// </summary>
    private static string DefaultString = StringTable.垱;

    public static PhoenixCharacterModel.RootCharacterObject data;

    private static int Index;

    private static bool unlocked;

    private static int unlockValue;

    private static int unlockCoinValue;

    private static string OfferTime;

    private static bool ShowOffer;

    /// <summary>
    /// The resolved JSON is written back each time, so on first run the default becomes the stored
    /// value.
    /// </summary>
    public static void SetData()
    {
        string text = DatabaseScript.GetDataWithoutKey(StringTable.垰, string.Empty);
        if (text == string.Empty)
        {
            text = DefaultString;
        }
        DatabaseScript.SetDataWithoutKey(StringTable.垰, text, true);
        PhoenixCharacterModel.data = JsonUtility.FromJson<PhoenixCharacterModel.RootCharacterObject>(text);
        // Iterates CharInfo, not the JSON array, so the two lengths may differ.
        for (int i = 0; i < CharacterScript.Instance.CharInfo.Length; i++)
        {
            if (PhoenixCharacterModel.data.Characters.Length > i)
            {
                Index = DefaultValues.Int(PhoenixCharacterModel.data.Characters[i].Index, StringTable.嘆);
                unlocked = DefaultValues.Bool(PhoenixCharacterModel.data.Characters[i].unlocked, StringTable.噡);
                unlockValue = DefaultValues.Int(PhoenixCharacterModel.data.Characters[i].unlockValue, StringTable.嘆);
                unlockCoinValue = DefaultValues.Int(PhoenixCharacterModel.data.Characters[i].unlockCoinValue, StringTable.嘆);
                OfferTime = PhoenixCharacterModel.data.Characters[i].OfferTime;
                if (Application.platform == RuntimePlatform.Android)
                {
                    ShowOffer = DefaultValues.Bool(PhoenixCharacterModel.data.Characters[i].IsThisPlatformOfferShow.Android, StringTable.噡);
                }
                else
                {
                    ShowOffer = DefaultValues.Bool(PhoenixCharacterModel.data.Characters[i].IsThisPlatformOfferShow.IOS, StringTable.噡);
                }
            }
            else
            {
                // Once i passes the stored list, data is replaced by the default for this and
                // every later slot, so the default needs at least as many entries as CharInfo. For
                // example, with 3 stored entries and 5 slots, slots 0-2 use stored data and slot 3
                // switches to the default. Slot 4 then reads the default through the first branch.
                PhoenixCharacterModel.data = JsonUtility.FromJson<PhoenixCharacterModel.RootCharacterObject>(DefaultString);
                Index = DefaultValues.Int(PhoenixCharacterModel.data.Characters[i].Index, StringTable.嘆);
                unlocked = DefaultValues.Bool(PhoenixCharacterModel.data.Characters[i].unlocked, StringTable.噡);
                unlockValue = DefaultValues.Int(PhoenixCharacterModel.data.Characters[i].unlockValue, StringTable.嘆);
                unlockCoinValue = DefaultValues.Int(PhoenixCharacterModel.data.Characters[i].unlockCoinValue, StringTable.嘆);
                OfferTime = PhoenixCharacterModel.data.Characters[i].OfferTime;
                if (Application.platform == RuntimePlatform.Android)
                {
                    ShowOffer = DefaultValues.Bool(PhoenixCharacterModel.data.Characters[i].IsThisPlatformOfferShow.Android, StringTable.噡);
                }
                else
                {
                    ShowOffer = DefaultValues.Bool(PhoenixCharacterModel.data.Characters[i].IsThisPlatformOfferShow.IOS, StringTable.噡);
                }
            }
            // This runs before unlocked is reassigned because isCheckCharacterOffer needs it still
            // false. A shown, active offer on a locked character whose Index is not 0 unlocks it
            // outright. Otherwise an active or shown offer lets the high score decide. With
            // neither, the JSON value stands.
            if (PhoenixCharacterModel.isCheckCharacterOffer())
            {
                unlocked = true;
            }
            else if (IsOffer() || ShowOffer)
            {
                if (unlockValue <= ScoreManager.CurrentHighScore())
                {
                    SkyController instance = SkyController.instance;
                    // Appends Index followed by StringTable.嘦 to the sky's unlocked skin id
                    // string.
                    instance.unlockedSkinIds += Index.ToString() + StringTable.嘦;
                    unlocked = true;
                }
                else
                {
                    SkyController.instance.SetNewSkin(CharacterScript.Instance.CharInfo[0].GetComponent<CharacterManager>());
                    unlocked = false;
                }
            }
            CharacterScript.Instance.CharInfo[i].GetComponent<CharacterManager>().id = Index;
            CharacterScript.Instance.CharInfo[i].GetComponent<CharacterManager>().unlocked = unlocked;
            CharacterScript.Instance.CharInfo[i].GetComponent<CharacterManager>().unlockValue = unlockValue;
            CharacterScript.Instance.CharInfo[i].GetComponent<CharacterManager>().unlockCoinValue = unlockCoinValue;
        }
    }

    /// <summary>
    /// OfferTime holds a tick count. Empty or StringTable.嘆 means there is no offer; otherwise the
    /// offer stays active while its ticks exceed the current ticks.
    /// </summary>
    public static bool IsOffer()
    {
        return !(OfferTime == string.Empty) && !(OfferTime == StringTable.嘆) && Convert.ToInt64(OfferTime) > DateTime.Now.Ticks;
    }

    public static bool isCheckCharacterOffer()
    {
        return ShowOffer && IsOffer() && !unlocked && Index != 0;
    }

    [Serializable]
    public struct Character
    {
        public string Index;

        public string unlocked;

        public string unlockValue;

        public string unlockCoinValue;

        public string OfferTime;

        public IsThisPlatformOfferShow IsThisPlatformOfferShow;
    }

    [Serializable]
    public struct IsThisPlatformOfferShow
    {
        public string Android;

        public string IOS;
    }

    [Serializable]
    public struct RootCharacterObject
    {
        public PhoenixCharacterModel.Character[] Characters;
    }
}
