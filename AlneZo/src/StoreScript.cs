/*
 * Drives the store screen: opening and closing it, filling eight product rows, and routing the
 * purchase and rewarded-video buttons. Opening and closing first ask PhoenixAds whether an
 * interstitial can play. If it can, they record the pending screen transition and show the ad; if
 * not, they call the matching Done method, which does the panel work. ShowStoreUIDone fills each
 * row through PriceSet, which reads comma-separated coin and offer lists from PhoenixStoreModel.
 * Awake stores the component in the static Instance.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using AlneZo;

public class StoreScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so if several StoreScript components wake, the last one holds it.
    /// </summary>
    public static StoreScript Instance;
    public Text[] PriceTexts;
    /// <summary>
    /// Row 0 shows no coins, so rows are offset by one here: row 1 writes CoinTexts[0] and row k
    /// writes CoinTexts[k-1].
    /// </summary>
    public Text[] CoinTexts;
    public Text[] OfferText;
    public Text WatchCoinText;
    public GameObject StorePanel;
    public GameObject nativeStoreAdPanel;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowStoreUI()
    {
        if (Singleton<PhoenixAds>.Instance.IsInterstrialAdsReadyForOpenClose())
        {
            // On this branch the store panel is not opened here; only the StoreUIOpen screen type
            // is recorded before the interstitial plays.
            PhoenixInterstrialOpenClose.CurrentScreenSet(PhoenixInterstrialOpenClose.ScreenTypes.StoreUIOpen, false, string.Empty);
            Singleton<PhoenixAds>.Instance.InterstitialAds(false);
        }
        else
            ShowStoreUIDone();
    }
    public void ShowStoreUIDone()
    {
        // The native ad's panel shows and the ad is requested only when every ad condition holds.
        // Otherwise its panel is hidden so no empty slot shows.
        if (Singleton<PhoenixAds>.Instance.NativeStoreAdsMinmumTime() && PhoenixAdsModel.IsAdsShow && PhoenixAdsModel.Is_Admin_AdsShow && !Singleton<PhoenixAds>.Instance.AdblockDeactived())
        {
            nativeStoreAdPanel.SetActive(true);
            GetComponent<PhoenixNativeAds>().RequestNativeAd();
        }
        else
            nativeStoreAdPanel.SetActive(false);

        // Each call passes the store's live price, a StringTable fallback, the row's texts and its
        // index. Index 0 is the row that skips coin and offer text. Rows 0, 3 and 4 share the same
        // fallback entry.
        PriceSet(Singleton<PhoenixIAPManager>.Instance.GetPrices(PhoenixIAPModel.iapList[0].ProductId), StringTable.嗾, PriceTexts[0], CoinTexts[0], OfferText[0], 0);
        PriceSet(Singleton<PhoenixIAPManager>.Instance.GetPrices(PhoenixIAPModel.iapList[1].ProductId), StringTable.嗿, PriceTexts[1], CoinTexts[0], OfferText[1], 1);
        PriceSet(Singleton<PhoenixIAPManager>.Instance.GetPrices(PhoenixIAPModel.iapList[2].ProductId), StringTable.嘀, PriceTexts[2], CoinTexts[1], OfferText[2], 2);
        PriceSet(Singleton<PhoenixIAPManager>.Instance.GetPrices(PhoenixIAPModel.iapList[3].ProductId), StringTable.嗾, PriceTexts[3], CoinTexts[2], OfferText[3], 3);
        PriceSet(Singleton<PhoenixIAPManager>.Instance.GetPrices(PhoenixIAPModel.iapList[4].ProductId), StringTable.嗾, PriceTexts[4], CoinTexts[3], OfferText[4], 4);
        PriceSet(Singleton<PhoenixIAPManager>.Instance.GetPrices(PhoenixIAPModel.iapList[5].ProductId), StringTable.嘁, PriceTexts[5], CoinTexts[4], OfferText[5], 5);
        PriceSet(Singleton<PhoenixIAPManager>.Instance.GetPrices(PhoenixIAPModel.iapList[6].ProductId), StringTable.嘂, PriceTexts[6], CoinTexts[5], OfferText[6], 6);
        PriceSet(Singleton<PhoenixIAPManager>.Instance.GetPrices(PhoenixIAPModel.iapList[7].ProductId), StringTable.嘃, PriceTexts[7], CoinTexts[6], OfferText[7], 7);

        // Wraps PhoenixStoreModel.VideoCoins between two StringTable entries.
        WatchCoinText.text = StringTable.嘄 + PhoenixStoreModel.VideoCoins.ToString() + StringTable.嘅;
        // Shown only after every text above is set.
        StorePanel.SetActive(true);
    }

    void PriceSet(string price, string defaultPrice, Text Price, Text Coin, Text OfferText, int index)
    {
        // An empty live price, or one equal to either of two StringTable entries, is replaced by
        // the row's fallback.
        if (price == string.Empty || price == StringTable.哨 || price == StringTable.嘆)
            price = defaultPrice;
        Price.text = price;

        if (index == 0)
            OfferText.transform.parent.gameObject.SetActive(false);
        else
        {
            #region Offer
            if (OfferScript.Instance.isCheckStore())
            {
                // The offer list holds one element per row from 1 to 7, so row index reads element
                // index-1. For example, row 3 reads element 2. The list needs at least index
                // elements, and an empty element hides that row's offer badge.
                string[] StoreOffContent = PhoenixStoreModel.StoreOffContent.ToString().Split(',');
                if (StoreOffContent[index - 1] == string.Empty)
                    OfferText.transform.parent.gameObject.SetActive(false);
                else
                {
                    OfferText.transform.parent.gameObject.SetActive(true);
                    OfferText.text = StoreOffContent[index - 1];
                }
            }
            else
                OfferText.transform.parent.gameObject.SetActive(false);
            #endregion

            #region Coin
            string[] StoreContent = PhoenixStoreModel.Store.ToString().Split(',');
            // Example: an element "100+20" splits into two parts, which are summed to 120 and
            // prefixed with a StringTable entry. "100" with no plus is used as is. Only the first
            // two parts are summed, and a non-numeric part makes Convert.ToInt32 throw.
            string[] bf = StoreContent[index - 1].Split('+');
            string c = string.Empty;
            if (bf.Length == 1)
                c = StoreContent[index - 1];
            else
            {
                int sum = Convert.ToInt32(bf[0]) + Convert.ToInt32(bf[1]);
                c = StringTable.嘇 + sum;
            }


            // With a store offer active, PhoenixOfferModel.Multiplycoin is appended after a
            // StringTable separator; otherwise a different StringTable suffix ends the text.
            if (OfferScript.Instance.isCheckStore())
                Coin.text = StringTable.嘄 + c + StringTable.嘈 + PhoenixOfferModel.Multiplycoin;
            else
                Coin.text = StringTable.嘄 + c + StringTable.嘉;

            #endregion
        }
    }

    public void CloseStoreUI()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();
        if (Singleton<PhoenixAds>.Instance.IsInterstrialAdsReadyForOpenClose())
        {
            // Same pattern as ShowStoreUI: with an interstitial ready, only StoreUIClose is
            // recorded and the panel stays open here.
            PhoenixInterstrialOpenClose.CurrentScreenSet(PhoenixInterstrialOpenClose.ScreenTypes.StoreUIClose, false, string.Empty);
            Singleton<PhoenixAds>.Instance.InterstitialAds(false);
        }
        else
            CloseStoreUIDone();
    }
    public void CloseStoreUIDone()
    {
        StorePanel.SetActive(false);
    }
    /// <summary>
    /// Index 0 buys Adblock and 1 to 7 buy Bunch1 to Bunch7, matching the row order in
    /// ShowStoreUIDone. Any other index plays the click sound and buys nothing.
    /// </summary>
    public void PurcahseButton(int btnIndex)
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();
        if (btnIndex == 0)
        {
            PhoenixIAPModel.TypePurchase type = PhoenixIAPModel.TypePurchase.Adblock;
            Singleton<PhoenixIAP>.Instance.PurchaseButton(type);
        }
        else if (btnIndex == 1)
        {
            PhoenixIAPModel.TypePurchase type = PhoenixIAPModel.TypePurchase.Bunch1;
            Singleton<PhoenixIAP>.Instance.PurchaseButton(type);
        }
        else if (btnIndex == 2)
        {
            PhoenixIAPModel.TypePurchase type = PhoenixIAPModel.TypePurchase.Bunch2;
            Singleton<PhoenixIAP>.Instance.PurchaseButton(type);
        }
        else if (btnIndex == 3)
        {
            PhoenixIAPModel.TypePurchase type = PhoenixIAPModel.TypePurchase.Bunch3;
            Singleton<PhoenixIAP>.Instance.PurchaseButton(type);
        }
        else if (btnIndex == 4)
        {
            PhoenixIAPModel.TypePurchase type = PhoenixIAPModel.TypePurchase.Bunch4;
            Singleton<PhoenixIAP>.Instance.PurchaseButton(type);
        }
        else if (btnIndex == 5)
        {
            PhoenixIAPModel.TypePurchase type = PhoenixIAPModel.TypePurchase.Bunch5;
            Singleton<PhoenixIAP>.Instance.PurchaseButton(type);
        }
        else if (btnIndex == 6)
        {
            PhoenixIAPModel.TypePurchase type = PhoenixIAPModel.TypePurchase.Bunch6;
            Singleton<PhoenixIAP>.Instance.PurchaseButton(type);
        }
        else if (btnIndex == 7)
        {
            PhoenixIAPModel.TypePurchase type = PhoenixIAPModel.TypePurchase.Bunch7;
            Singleton<PhoenixIAP>.Instance.PurchaseButton(type);
        }
    }
    public void Watch()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();

        // On a device, PhoenixAds.WatchVideo handles the video. In the editor, a Unity video ad is
        // requested directly, and WaitVideoMessage runs when the request returns false.
        if (!Application.isEditor)
            Singleton<PhoenixAds>.Instance.WatchVideo();
        else
        {
            if (Singleton<PhoenixAds>.Instance.RequestUnityVideoAds())
                Singleton<PhoenixAds>.Instance.ShowUnityVideoAds();
            else
                Singleton<PhoenixAds>.Instance.WaitVideoMessage();
        }
    }
}
