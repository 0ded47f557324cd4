/*
 * Records which screen transition is pending and, when ShowUI is called, forwards to the matching
 * screen script's ...Done method so that screen finishes opening or closing. Callers set the
 * target with CurrentScreenSet first. ShowUI then reads that shared static state and dispatches
 * through a chain of checks that returns after the first match.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhoenixInterstrialOpenClose : MonoBehaviour
{
    public static ScreenTypes CurrentScreen;

    private static bool isFirst;
    private static string index = string.Empty;

    /// <summary>
    /// Each branch goes through that script's static Instance, so the target screen object must
    /// already exist. GameoverUIOpen has no branch here, so ShowUI does nothing for it.
    /// </summary>
    public static void ShowUI()
    {
        if (CurrentScreen == ScreenTypes.HomeUIOpen)
        {
            HomeScript.Instance.ShowHomeUIDone();
            return;
        }
        if (CurrentScreen == ScreenTypes.SettingUIOpen)
        {
            SettingScript.Instance.ShowSettingUIDone();
            return;
        }
        if (CurrentScreen == ScreenTypes.SettingUIClose)
        {
            SettingScript.Instance.CloseSettingUIDone();
            return;
        }
        if (CurrentScreen == ScreenTypes.PlayUIOpen)
        {
            PlayingScirpt.Instance.ShowPlayingUIDone();
            return;
        }
        if (CurrentScreen == ScreenTypes.PauseUIOpen)
        {
            PauseScript.Instance.ShowPauseUIDone();
            return;
        }
        if (CurrentScreen == ScreenTypes.CharacterUIOpen)
        {
            CharacterScript.Instance.ShowCharacterUIDone();
            return;
        }
        if (CurrentScreen == ScreenTypes.CharacterUIClose)
        {
            CharacterScript.Instance.CloseCharacterUIDone();
            return;
        }
        if (CurrentScreen == ScreenTypes.StoreUIOpen)
        {
            StoreScript.Instance.ShowStoreUIDone();
            return;
        }
        if (CurrentScreen == ScreenTypes.StoreUIClose)
        {
            StoreScript.Instance.CloseStoreUIDone();
            return;
        }

        if (CurrentScreen == ScreenTypes.OfferUIOpen)
        {
            OfferScript.Instance.ShowOfferUIDone();
            return;
        }
        if (CurrentScreen == ScreenTypes.OfferUIClose)
        {
            OfferScript.Instance.CloseOfferUIDone();
            return;
        }

        if (CurrentScreen == ScreenTypes.DailyRewardUIOpen)
        {
            DailyRewardScript.Instance.ShowDailyRewardUIDone();
            return;
        }
    }

    /// <summary>
    /// Overwrites all three fields on every call. Omitted optional arguments reset isFirst to false
    /// and index to empty; they do not keep earlier values.
    /// </summary>
    public static void CurrentScreenSet(ScreenTypes _current, bool _isFirst = false, string _index = "")
    {
        CurrentScreen = _current;
        isFirst = _isFirst;
        index = _index;
    }

    /// <summary>
    /// ShowUI matches these values one by one, so a screen added here also needs a branch there
    /// before ShowUI acts on it.
    /// </summary>
    public enum ScreenTypes
    {
        HomeUIOpen,
        SettingUIOpen,
        SettingUIClose,
        PlayUIOpen,
        PauseUIOpen,
        GameoverUIOpen,
        OfferUIClose,
        OfferUIOpen,
        CharacterUIClose,
        CharacterUIOpen,
        StoreUIOpen,
        StoreUIClose,
        DailyRewardUIOpen,
    };
}
