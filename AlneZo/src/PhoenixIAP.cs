/*
 * Handles in-app purchases. PurchaseButton checks the blocking conditions, looks up the product
 * for the requested type in PhoenixIAPModel.iapList, and stores its platform product id, coin
 * index and type in PhoenixIAPModel before calling PhoenixIAPManager.PurchaseItem.
 * RestorePurchaseDone gets a comma-separated list of product ids and calls the matching Done
 * handler with isRestore true for each id that matches. The Done handlers show a popup or register
 * notifications only for fresh purchases. AdblockDone also stores the ads-off state unless the
 * cheat flag is set. BunchDone uses the CurrentIndex stored by PurchaseButton to pick the coin
 * amount it awards.
 */
using System.Linq;
using AlneZo;
using UnityEngine;

public class PhoenixIAP : Singleton<PhoenixIAP>
{
    public void PurchaseButton(PhoenixIAPModel.TypePurchase type)
    {
        // A purchase is ignored only when both isFull and isCheat are true.
        if (PhoenixSecurityModel.isFull == true && PhoenixSecurityModel.isCheat == true)
        {
            return;
        }

        if (type == PhoenixIAPModel.TypePurchase.Adblock)
        {
            // This matches when the stored value, upper-cased, equals MyStrings.False_Bool, which
            // is the value AdblockDone writes here. In that case the "already active" popup is
            // shown and no purchase starts.
            string isTrue = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsAdsShow, string.Empty);

            if (isTrue.ToUpper() == MyStrings.False_Bool)
            {
                MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.AdblockAlreadyActivate);

                return;
            }
        }

        // When no entry has this type, CurrentProductID and CurrentIndex keep their earlier
        // values. The type is still stored and the purchase is still requested.
        var list = PhoenixIAPModel.iapList.Where(a => a.Type == type).ToList();

        if (list.ToList<IAPDetails>().Count > 0)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                PhoenixIAPModel.CurrentProductID = list.ToList<IAPDetails>().First().Android_ProductId;
            }
            else
            {
                PhoenixIAPModel.CurrentProductID = list.ToList<IAPDetails>().First().iOS_ProductId;
            }

            // BunchDone later reads CurrentIndex to find the coin pack that was bought.
            PhoenixIAPModel.CurrentIndex = list.ToList<IAPDetails>().First().CoinIndex;
        }

        PhoenixIAPModel.CurrentPurchaseType = type;

        // PurchaseItem takes no arguments, so the fields set above are how this method passes the
        // product along.
        PhoenixIAPManager.Instance.PurchaseItem();
    }

    /// <summary>
    /// Example: for "a,b", every iapList entry of type Adblock, UnlockAll, Pro or VVIP whose
    /// platform id is "a" or "b" calls its handler with true. A repeated id calls the handler
    /// again. An empty string only shows the popup.
    /// </summary>
    public void RestorePurchaseDone(string productArray)
    {
        // This popup is shown first, whatever the product list holds.
        MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.AdblockAlreadyActivate);

        string[] tempStr = null;

        if (productArray != string.Empty)
        {
            // Split does not trim, so in "a, b" the second id is " b" and will not equal a product
            // id.
            tempStr = productArray.Split(','); // created temp array

            foreach (var item in PhoenixIAPModel.iapList)
            {
                // Just Init Adblock player pre value
                if (item.Type == PhoenixIAPModel.TypePurchase.Adblock)
                {
                    for (int i = 0; i < tempStr.Length; i++)
                    {
                        // The platform decides which id column is compared.
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            if (tempStr[i] == item.Android_ProductId)
                            {
                                this.AdblockDone(true);
                            }
                        }
                        else
                        {
                            if (tempStr[i] == item.iOS_ProductId)
                            {
                                this.AdblockDone(true);
                            }
                        }
                    }
                }

                if (item.Type == PhoenixIAPModel.TypePurchase.UnlockAll)
                {
                    for (int i = 0; i < tempStr.Length; i++)
                    {
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            if (tempStr[i] == item.Android_ProductId)
                            {
                                this.UnlockAllDone(true);
                            }
                        }
                        else
                        {
                            if (tempStr[i] == item.iOS_ProductId)
                            {
                                this.UnlockAllDone(true);
                            }
                        }
                    }
                }

                if (item.Type == PhoenixIAPModel.TypePurchase.Pro)
                {
                    for (int i = 0; i < tempStr.Length; i++)
                    {
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            if (tempStr[i] == item.Android_ProductId)
                            {
                                this.ProDone(true);
                            }
                        }
                        else
                        {
                            if (tempStr[i] == item.iOS_ProductId)
                            {
                                this.ProDone(true);
                            }
                        }
                    }
                }
                if (item.Type == PhoenixIAPModel.TypePurchase.VVIP)
                {
                    for (int i = 0; i < tempStr.Length; i++)
                    {
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            if (tempStr[i] == item.Android_ProductId)
                            {
                                this.VVIPDone(true);
                            }
                        }
                        else
                        {
                            if (tempStr[i] == item.iOS_ProductId)
                            {
                                this.VVIPDone(true);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The popup is shown only for a fresh purchase. When the cheat flag is set, the method returns
    /// after the popup and before anything is stored. Otherwise it turns ads off in both the
    /// database and the runtime flags, marks the first purchase as done, and removes the banner.
    /// </summary>
    public void AdblockDone(bool isRestore)
    {
        if (isRestore == false)
        {
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.AdblockActivated);
        }

        if (PhoenixSecurityModel.isCheat == true)
        {
            return;
        }

        DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KIsAdsShow, MyStrings.False_Bool, true);

        PhoenixAdsModel.IsAdsShow = false;
        PhoenixAdsModel.Is_Admin_AdsShow = false;

        DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KIsFirstPurchaseDone, MyStrings.True_Bool, true);

        PhoenixAds.Instance.RemoveBannerAds();
    }

    /// <summary>
    /// Shows the purchase popup only for a fresh purchase. A restore does nothing visible.
    /// </summary>
    public void UnlockAllDone(bool isRestore)
    {
        if (isRestore == false)
        {
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.PurchaseDone);
        }
        if (PhoenixSecurityModel.isCheat == true)
        {
            return;
        }
    }

    public void ProDone(bool isRestore)
    {
        if (isRestore == false)
        {
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.PurchaseDone);
        }
        if (PhoenixSecurityModel.isCheat == true)
        {
            return;
        }
    }

    /// <summary>
    /// Registers notifications for a fresh purchase only.
    /// </summary>
    public void VVIPDone(bool isRestore)
    {
        if (isRestore == false)
        {
            PhoenixNotification.Instance.RegisterNotification();
        }
        if (PhoenixSecurityModel.isCheat == true)
        {
            return;
        }
    }

    /// <summary>
    /// Finds the pack whose CoinIndex equals CurrentIndex. Example: TotalCoins 500 with
    /// Multiplycoin 2 shows 1000 chips when isCheckStore is true, and 500 otherwise.
    /// </summary>
    public void BunchDone()
    {
        var list = PhoenixIAPModel.iapList.Where(a => a.CoinIndex == PhoenixIAPModel.CurrentIndex).ToList<IAPDetails>();

        if (list.Count() > 0)
        {
            if (OfferScript.Instance.isCheckStore() == true)
            {
                CoinCollectorScript.Instance.ShowCoinCollectorUI(System.Convert.ToInt32(list.ToList<IAPDetails>().First().TotalCoins) * PhoenixOfferModel.Multiplycoin, CoinCollectorScript.TypeCollector.Chips, 0);
            }
            else
            {
                CoinCollectorScript.Instance.ShowCoinCollectorUI(System.Convert.ToInt32(list.ToList<IAPDetails>().First().TotalCoins), CoinCollectorScript.TypeCollector.Chips, 0);
            }

            // Runs only when a matching pack was found. If none was found, no coins are shown and
            // this is not called.
            PhoenixRemoveAdsPop.FirstPurchase();
        }
    }
}
