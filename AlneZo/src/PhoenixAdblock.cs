/*
 * Fills and shows the ad-block popup, whose texts give how long ad blocking lasts and the price of
 * removing ads, and handles its two buttons. Both buttons stamp
 * PhoenixAdsModel.InterstitialTimeTicks with the current time. Only RemoveAdsButton also calls
 * CommonScript.ActivateAdblock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AlneZo;
using System.Linq;

public class PhoenixAdblock : MonoBehaviour {
    static string 喜噤 { get { return StringTable.DecodeCached("⇇⇝⇧⇛⇛↘⇨⇠↛⇝⇡⇱↾↠⇓⇧⇰⇳⇻⇫↧⇼⇱⇯⇸↬⇳⇽∁↰⇸∁∂⇸⇁↶∆∊↹⇿∉∆∌∗↿∁⇁∄∕∉∆∑⇇∎∛∙∘⇌∎−∢⇐∗∡∥⇔", 1005); } }
    static string 喜噦 { get { return StringTable.DecodeCached("⇅⇙⇢⇥⇭⇝↙⇛⇧⇨↝⇟⇣⇳↡⇨⇲⇶↥", 1006); } }
    static string 喜噧 { get { return StringTable.DecodeCached("⇅⇙⇢⇥⇭⇝↙⇛⇧⇨↝⇟⇣⇳↡⇨⇲⇶↥⇂⇪⇷⇵⇹⇽⇉", 1007); } }
    static string 喜器 { get { return StringTable.DecodeCached("↱", 1008); } }
    static string 喜噏 { get { return StringTable.DecodeCached("↯↣⇘⇥⇣⇧⇫↸", 1009); } }


    public static PhoenixAdblock Instance;

    public GameObject PhoenixAdblockPanel;

    public Text OrBottomtext;
    public Text OrTopText;

    void Awake()
    {
        Instance = this;
    }

    public void ShowAdblockPopUp()
    {
        // The price is taken from the first Adblock-type product. If there is none, RemoveAdsPrice
        // keeps whatever value it already had.
        List<IAPDetails> FirstAdblockIAPList = new List<IAPDetails>(PhoenixIAPModel.iapList.Where(a => a.Type == PhoenixIAPModel.TypePurchase.Adblock));

        if (FirstAdblockIAPList.Count > 0)
          PhoenixIAPModel.RemoveAdsPrice= Singleton<PhoenixIAPManager>.Instance.GetPrices(FirstAdblockIAPList.ToList()[0].ProductId);

        // AdblockSec is converted to a double number of seconds before GetRealTimeFromTotalSeconds
        // formats it.
        OrTopText.text = 喜噤+ PhoenixAdsModel.GetRealTimeFromTotalSeconds(Convert.ToDouble(PhoenixAdsModel.AdblockSec));
        string orBottomTextString = 喜噦 + PhoenixIAPModel.RemoveAdsPrice;
        // When PhoenixAdblockColor is set, the colour value is spliced between 喜噧 and 喜器 ahead of
        // the price, and 喜噏 follows the price. Otherwise the text is just 喜噦 and the price.
        if (PhoenixIAPModel.PhoenixAdblockColor != string.Empty)
        {
            orBottomTextString = 喜噧 + PhoenixIAPModel.PhoenixAdblockColor + 喜器 + PhoenixIAPModel.RemoveAdsPrice + 喜噏;
        }
        OrBottomtext.text = orBottomTextString;

        PhoenixAdblockPanel.SetActive(true);
    }


    public void RemoveAdsButton()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();
      
        PhoenixAdblockPanel.SetActive(false);
        PhoenixAdsModel.InterstitialTimeTicks = DateTime.Now.Ticks.ToString();
        Singleton<CommonScript>.Instance.ActivateAdblock();
    }

    public void CloseButton()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();
        PhoenixAdsModel.InterstitialTimeTicks = DateTime.Now.Ticks.ToString();
        PhoenixAdblockPanel.SetActive(false);
        
    }
}
