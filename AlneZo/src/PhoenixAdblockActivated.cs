/*
 * Builds and shows a second ad-block popup with the same price lookup and bottom-text rules as
 * PhoenixAdblock, but with its own top string 喜噥. Unlike PhoenixAdblock, neither button touches
 * PhoenixAdsModel.InterstitialTimeTicks. RemoveAdsButton calls CommonScript.ActivateAdblock before
 * hiding the panel, and CloseButton only hides it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AlneZo;
using System.Linq;

public class PhoenixAdblockActivated : MonoBehaviour {
    static string 喜噥 { get { return StringTable.DecodeCached("⇌⇣⇪↖⇫⇙⇩⇪⇠⇠↝⇟⇭↠⇢⇦↯↤⇸⇵↧⇩⇭⇽↫⇭⇿⇳↯∀⇲∇∆⇹⇹↶⇽∇∋↺", 1010); } }
    /// <summary>
    /// 喜噦, 喜噧, 喜器 and 喜噏 use the same StringTable keys, 1006 to 1009, as the fields of the same
    /// names in PhoenixAdblock.
    /// </summary>
    static string 喜噦 { get { return StringTable.DecodeCached("⇅⇙⇢⇥⇭⇝↙⇛⇧⇨↝⇟⇣⇳↡⇨⇲⇶↥", 1006); } }
    static string 喜噧 { get { return StringTable.DecodeCached("⇅⇙⇢⇥⇭⇝↙⇛⇧⇨↝⇟⇣⇳↡⇨⇲⇶↥⇂⇪⇷⇵⇹⇽⇉", 1007); } }
    static string 喜器 { get { return StringTable.DecodeCached("↱", 1008); } }
    static string 喜噏 { get { return StringTable.DecodeCached("↯↣⇘⇥⇣⇧⇫↸", 1009); } }


    public static PhoenixAdblockActivated Instance;

    public GameObject PhoenixAdblockPanel;

    public Text OrToptext;
    public Text OrBottomtext;

    void Awake()
    {
        Instance = this;
    }

    public void ShowAdblockPopUp()
    {
        List<IAPDetails> FirstAdblockIAPList = new List<IAPDetails>(PhoenixIAPModel.iapList.Where(a => a.Type == PhoenixIAPModel.TypePurchase.Adblock));

        // If no Adblock product exists, the price shown is the one left in RemoveAdsPrice by an
        // earlier lookup.
        if (FirstAdblockIAPList.Count > 0)
            PhoenixIAPModel.RemoveAdsPrice = Singleton<PhoenixIAPManager>.Instance.GetPrices(FirstAdblockIAPList.ToList()[0].ProductId);


        OrToptext.text = 喜噥 + PhoenixAdsModel.GetRealTimeFromTotalSeconds(Convert.ToDouble(PhoenixAdsModel.AdblockSec));
        string orBottomTextString = 喜噦 + PhoenixIAPModel.RemoveAdsPrice;
        // A non-empty PhoenixAdblockColor switches to the longer template that wraps the price
        // with the colour value.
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

        Singleton<CommonScript>.Instance.ActivateAdblock();
        PhoenixAdblockPanel.SetActive(false);
    }

    public void CloseButton()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();
        PhoenixAdblockPanel.SetActive(false);
    }
}
