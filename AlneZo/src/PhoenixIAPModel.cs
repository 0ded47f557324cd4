/*
 * Holds the in-app purchase catalogue and the current purchase as static fields shared across the
 * game. AddProduct rebuilds the product list from scratch, and SetData must run after it. SetData
 * walks that list, picks the Android or iOS product ID for each entry, and fills each coin pack's
 * TotalCoins from the comma-separated store string. Adblock is the only entry that takes no value
 * from that string.
 */
using UnityEngine;
using System;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using AlneZo;

public class PhoenixIAPModel : MonoBehaviour
{
    internal static string RemoveAdsPrice = "2.99";
    internal static string StoreSystemType = string.Empty;

    internal static string CurrentProductID = string.Empty;
    internal static int CurrentIndex = 0;
    internal static TypePurchase CurrentPurchaseType = TypePurchase.None;
    internal static string PhoenixAdblockColor = "#FFFFFF";

    /// <summary>
    /// Bunch8 to Bunch15, VVIP, UnlockAll and Pro have no entry in the list AddProduct builds, so
    /// SetData never touches them.
    /// </summary>
    public enum TypePurchase
    {
        Bunch1,
        Bunch2,
        Bunch3,
        Bunch4,
        Bunch5,
        Bunch6,
        Bunch7,
        Bunch8,
        Bunch9,
        Bunch10,
        Bunch11,
        Bunch12,
        Bunch13,
        Bunch14,
        Bunch15,
        Adblock,
        VVIP,
        UnlockAll,
        Pro,
        None
    }

    /// <summary>
    /// Order matters here: SetData matches non-Adblock entries to store-string entries by their
    /// position in this list.
    /// </summary>
    internal static List<IAPDetails> iapList = new List<IAPDetails>();

    internal static void AddProduct()
    {
        // Assigning a new list means a repeated call replaces the catalogue instead of appending
        // duplicate entries.
        iapList = new List<IAPDetails>();
        // Adblock is registered as Consumable on Android but as NonConsumable on iOS.
        iapList.Add(new IAPDetails() { Type = TypePurchase.Adblock, CoinIndex = 0, Android_ProductId = "folo001", Android_ProductType = ProductType.Consumable, iOS_ProductId = "folo001", iOS_ProductType = ProductType.NonConsumable });
        iapList.Add(new IAPDetails() { Type = TypePurchase.Bunch1, CoinIndex = 1, Android_ProductId = "folo002", Android_ProductType = ProductType.Consumable, iOS_ProductId = "folo002", iOS_ProductType = ProductType.Consumable });
        iapList.Add(new IAPDetails() { Type = TypePurchase.Bunch2, CoinIndex = 2, Android_ProductId = "folo003", Android_ProductType = ProductType.Consumable, iOS_ProductId = "folo003", iOS_ProductType = ProductType.Consumable });
        iapList.Add(new IAPDetails() { Type = TypePurchase.Bunch3, CoinIndex = 3, Android_ProductId = "folo004", Android_ProductType = ProductType.Consumable, iOS_ProductId = "folo004", iOS_ProductType = ProductType.Consumable });
        iapList.Add(new IAPDetails() { Type = TypePurchase.Bunch4, CoinIndex = 4, Android_ProductId = "folo005", Android_ProductType = ProductType.Consumable, iOS_ProductId = "folo005", iOS_ProductType = ProductType.Consumable });
        iapList.Add(new IAPDetails() { Type = TypePurchase.Bunch5, CoinIndex = 5, Android_ProductId = "folo006", Android_ProductType = ProductType.Consumable, iOS_ProductId = "folo006", iOS_ProductType = ProductType.Consumable });
        iapList.Add(new IAPDetails() { Type = TypePurchase.Bunch6, CoinIndex = 6, Android_ProductId = "folo007", Android_ProductType = ProductType.Consumable, iOS_ProductId = "folo007", iOS_ProductType = ProductType.Consumable });
        iapList.Add(new IAPDetails() { Type = TypePurchase.Bunch7, CoinIndex = 7, Android_ProductId = "folo008", Android_ProductType = ProductType.Consumable, iOS_ProductId = "folo008", iOS_ProductType = ProductType.Consumable });
    }

    public static void SetData()
    {
        string[] tempStoreProducts;
        // Each comma-separated entry is the value of one coin pack. The list holds seven coin
        // packs, so the string needs at least seven entries, or indexing tempStoreProducts throws.
        tempStoreProducts = PhoenixStoreModel.Store.Split(',');
        // index advances only for non-Adblock products, so Adblock's place in iapList does not
        // shift the mapping: Bunch1 reads entry 0, Bunch2 reads entry 1, and so on.
        int index = 0;
        for (int i = 0; i < iapList.Count; i++)
        {
            // Every non-Android platform, the editor included, takes the iOS branch.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (iapList[i].Android_ProductId != string.Empty)
                {
                    if (iapList[i].Type != TypePurchase.Adblock)
                    {
                        int totalcoin = 0;
                        // An entry may join several amounts with '+', and they are summed:
                        // "100+20" gives 120, while "100" alone gives 100.
                        string[] array = tempStoreProducts[index].Split('+');
                        if (array.Length == 1)
                        {
                            totalcoin = AlneZo.DefaultValues.Int(array[0]);
                        }
                        else
                        {
                            for (int m = 0; m < array.Length; m++)
                            {
                                totalcoin = totalcoin + AlneZo.DefaultValues.Int(array[m]);
                            }
                        }

                        iapList[i].TotalCoins = totalcoin.ToString();
                        index++;
                    }
                    // ProductId is set for Adblock too, even though Adblock gets no TotalCoins.
                    iapList[i].ProductId = iapList[i].Android_ProductId;
                }
            }
            else
            {
                if (iapList[i].iOS_ProductId != string.Empty)
                {
                    if (iapList[i].Type != TypePurchase.Adblock)
                    {
                        int totalcoin = 0;
                        string[] array = tempStoreProducts[index].Split('+');
                        if (array.Length == 1)
                        {
                            totalcoin = AlneZo.DefaultValues.Int(array[0]);
                        }
                        else
                        {
                            for (int m = 0; m < array.Length; m++)
                            {
                                totalcoin = totalcoin + AlneZo.DefaultValues.Int(array[m]);
                            }
                        }

                        iapList[i].TotalCoins = totalcoin.ToString();
                        index++;
                    }
                    iapList[i].ProductId = iapList[i].iOS_ProductId;
                }

            }
        }
    }
}
