/*
 * Holds the popup's current condition, title and message, along with a fixed title and message for
 * each condition. UpdateItem sets all three shared fields and, when asked, has
 * PhoenixPopup.Instance show them. PhoenixPopup reads CurrentCondition when OK is pressed, so the
 * fields must be set before the popup opens. GetMessage only looks up text and leaves the shared
 * fields alone.
 */
using System.Collections.Generic;

/// <summary>
/// The game's popup requests: each condition has a title and a message; UpdateItem puts one into
/// the popup (PhoenixPopup) and shows it.
/// </summary>
public static class PhoenixPopupModel
{
    public enum BtnCondition
    {
        /// <summary>
        /// None has no entry in Texts, so its title and message both read as empty.
        /// </summary>
        None,
        Internet,
        Exit,
        RatingButton,
        CompulsoryRating,
        MoreGamesShow,
        Permission,
        AdblockActivate,
        AdblockActivated,
        AdblockAlreadyActivate,
        PurchaseDone,
        UnlockAlready,
        CharacterNotEnoghCoin,
        WatchVideo,
        WatchVideoPoor,
        CrossPromoInfo,
        UpdateAvailable
    }

    /// <summary>
    /// Each array holds the title at index 0 and the message at index 1. CrossPromoInfo and
    /// UpdateAvailable have empty messages, so their callers supply the text through UpdateItem.
    /// </summary>
    static readonly Dictionary<BtnCondition, string[]> Texts = new Dictionary<BtnCondition, string[]>
    {
        { BtnCondition.Internet, new[] { "No Internet", "Please check your internet connection and try again." } },
        { BtnCondition.Exit, new[] { "Exit", "Do you really want to quit the game?" } },
        { BtnCondition.RatingButton, new[] { "Rate Us", "Enjoying the game? Please rate us on the store!" } },
        { BtnCondition.CompulsoryRating, new[] { "Rate Us", "Please rate the game to keep playing." } },
        { BtnCondition.MoreGamesShow, new[] { "More Games", "Discover more of our games?" } },
        { BtnCondition.Permission, new[] { "Permission", "The game needs storage permission. Open the settings to allow it?" } },
        { BtnCondition.AdblockActivate, new[] { "Remove Ads", "Remove the ads from the game?" } },
        { BtnCondition.AdblockActivated, new[] { "Remove Ads", "Ads have been removed. Thank you!" } },
        { BtnCondition.AdblockAlreadyActivate, new[] { "Remove Ads", "Ads are already removed." } },
        { BtnCondition.PurchaseDone, new[] { "Purchase", "Your purchase is done. Thank you!" } },
        { BtnCondition.UnlockAlready, new[] { "Unlock All", "Everything is already unlocked." } },
        { BtnCondition.CharacterNotEnoghCoin, new[] { "Not Enough Coins", "You don't have enough coins for this plane." } },
        { BtnCondition.WatchVideo, new[] { "Video", "No video is ready yet. Please try again in a moment." } },
        { BtnCondition.WatchVideoPoor, new[] { "Video", "Your connection seems slow; the video is still loading." } },
        { BtnCondition.CrossPromoInfo, new[] { "Our Games", string.Empty } },
        { BtnCondition.UpdateAvailable, new[] { "Update", string.Empty } },
    };

    /// <summary>
    /// This stays set after the popup closes, until the next UpdateItem call.
    /// </summary>
    internal static BtnCondition CurrentCondition = BtnCondition.None;
    internal static string Title = string.Empty;
    internal static string Message = string.Empty;

    internal static string GetMessage(BtnCondition condition)
    {
        string[] text;
        return Texts.TryGetValue(condition, out text) ? text[1] : string.Empty;
    }

    /// <summary>
    /// Sets the popup's condition and message; with isShow the popup opens with them.
    /// </summary>
    public static void UpdateItem(BtnCondition condition, string message, bool isShow)
    {
        string[] text;
        CurrentCondition = condition;
        // The title always comes from Texts; only the message comes from the caller.
        Title = Texts.TryGetValue(condition, out text) ? text[0] : string.Empty;
        Message = message;
        if (isShow)
        {
            // PhoenixPopup sets Instance in its Awake, so showing the popup needs that object to
            // have woken first.
            PhoenixPopup.Instance.ShowPopup();
        }
    }
}
