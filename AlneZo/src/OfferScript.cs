/*
 * Shows a timed offer panel and keeps its countdown text current while the panel is open. Opening
 * and closing follow the same pattern. If an interstitial ad is ready, the screen type is recorded
 * with PhoenixInterstrialOpenClose and the ad is shown. Otherwise the matching Done method changes
 * the panel at once. PhoenixOfferModel.ValidOffer holds the offer's end as DateTime ticks, and
 * IsOffer, OfferEndTimer and both platform checks read it.
 */
using UnityEngine;
using AlneZo;
using System;
/// <summary>
/// Script to manage Offer related operations
/// Contains Logic For Running Offer at a Particular Time and Platform 
/// </summary>

public class OfferScript : MonoBehaviour
{
    static string 喜噇 { get { return StringTable.DecodeCached("⇫", 1001); } }
    static string 喜噅 { get { return StringTable.DecodeCached("↓↸⇖⇯⇪", 1002); } }
    static string 喜噃 { get { return StringTable.DecodeCached("↸⇢⇙⇩↗⇡⇧↚", 1003); } }
    static string 喜噄 { get { return StringTable.DecodeCached("⇮↤↯↺↩⇵↳⇵↬↶⇁↰⇼↺⇼↴↽⇈↷∃", 1004); } }

    public static OfferScript Instance;

    public GameObject OfferPanel;

    public UnityEngine.UI.Text OfferEndTimeText;

    public UnityEngine.UI.Text OfferPerText;

    public UnityEngine.UI.Text OfferMessageText;

    void Awake()
    {
        Instance = this;
    }


    public void ShowOfferUI()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();
        if (Singleton<PhoenixAds>.Instance.IsInterstrialAdsReadyForOpenClose())
        {
            PhoenixInterstrialOpenClose.CurrentScreenSet(PhoenixInterstrialOpenClose.ScreenTypes.OfferUIOpen, false);
            Singleton<PhoenixAds>.Instance.InterstitialAds(false);
        }
        else
        {
            ShowOfferUIDone();
        }
    }

    public void ShowOfferUIDone()
    {
        OfferPerText.text = 喜噇+ PhoenixOfferModel.Multiplycoin;
        OfferMessageText.text = PhoenixOfferModel.Message;
        OfferPanel.SetActive(true);
    }
    public void CloseOfferUI()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();
        if (Singleton<PhoenixAds>.Instance.IsInterstrialAdsReadyForOpenClose())
        {
            PhoenixInterstrialOpenClose.CurrentScreenSet(PhoenixInterstrialOpenClose.ScreenTypes.OfferUIClose, false);
            Singleton<PhoenixAds>.Instance.InterstitialAds(false);
        }
        else
        {
            CloseOfferUIDone();
        }
    }

    public void CloseOfferUIDone()
    {
        OfferPanel.SetActive(false);

        if (PhoenixRemoveAdsPopModel.isRemovePopUpShow)
        {
            // Integer Range excludes the maximum, so number is 0, 1 or 2. A notification is
            // therefore registered on about one close in three, and only while isRemovePopUpShow
            // is true.
            int number = UnityEngine.Random.Range(0, 3);
            if (number == 1)
            {
                Singleton<PhoenixNotification>.Instance.RegisterNotification();
            }
        }
    }

    /// <summary>
    /// Offers will be running or not
    /// </summary>
    public bool IsOffer()
    {
        // An empty value or 喜噅 means there is no offer. Any other value must parse as a long tick
        // count, or Convert.ToInt64 throws.
        if (PhoenixOfferModel.ValidOffer == string.Empty || PhoenixOfferModel.ValidOffer == 喜噅)
        {
            return false;
        }
        else
        {
            // The offer runs only while its end tick is later than the current local time.
            if ((Convert.ToInt64(PhoenixOfferModel.ValidOffer) > DateTime.Now.Ticks))
            {
                return true;

            }
            else
            {
                return false;
            }
        }

    }
    void Update()
    {
        //Showing the Reamining Time 
        if (OfferPanel.activeSelf)
        {
            OfferEndTimeText.text = 喜噃 + OfferEndTimer();
        }

    }

    public string OfferEndTimer()
    {
        // TimeSpan.Days truncates, so with under one full day left the text shows hours, minutes
        // and seconds. With 1 day 3 hours left, Days is 1 and the text is 2 followed by 喜噅.
        DateTime uploadtime = new DateTime(Convert.ToInt64(PhoenixOfferModel.ValidOffer));
        TimeSpan cnt = uploadtime.Subtract(DateTime.Now);
        if (cnt.Days == 0)
        {
            return string.Format(喜噄, cnt.Hours, cnt.Minutes, cnt.Seconds);
        }
        else
        {
            return ((cnt.Days + 1) + 喜噅);
        }

    }

    /// <summary>
    /// To Check Whether Platform should show offer or not
    /// </summary>
    public bool isCheckPopShow()
    {
        // isCheckPopShow and isCheckStore test the same condition: the platform flag is set and
        // IsOffer is true.
        if (PhoenixOfferModel.IsThisPlatformShow && IsOffer())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// To Check Whether Platform should show offer or not
    /// </summary>
    public bool isCheckStore()
    {
        if (PhoenixOfferModel.IsThisPlatformShow && IsOffer())
        {
            return true;
        }
        return false;
    }
    public void StoreButton()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();
        OfferPanel.SetActive(false);
        StoreScript.Instance.ShowStoreUI();
    }

}
