using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace AlneZo
{
    public class PhoenixIAPManager : Singleton<PhoenixIAPManager>, IStoreListener
    {
        private static IStoreController m_StoreController; // Reference to the Purchasing system.
        private static IExtensionProvider m_StoreExtensionProvider; // Reference to store-specific Purchasing subsystems.

        void Start()
        {
            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null)
            {
                InitializePurchasing();
            }
        }

        public void InitializePurchasing()
        {
            // If we have already connected to Purchasing ...
            if (IsInitialized())
            {
                // ... we are done here.
                return;
            }

            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            for (int i = 0; i < PhoenixIAPModel.iapList.Count; ++i)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    if (PhoenixIAPModel.iapList[i].Android_ProductId != string.Empty)
                    {
                        builder.AddProduct(PhoenixIAPModel.iapList[i].Android_ProductId, PhoenixIAPModel.iapList[i].Android_ProductType);
                    }
                }
                else
                {
                    if (PhoenixIAPModel.iapList[i].iOS_ProductId != string.Empty)
                    {
                        builder.AddProduct(PhoenixIAPModel.iapList[i].iOS_ProductId, PhoenixIAPModel.iapList[i].iOS_ProductType);
                    }
                }
            }

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        // Purchase consumable
        public void PurchaseItem()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.Internet);
                return;
            }
            HudScript.Instance.HudActivated();
            BuyProductID();
        }

        public void UnlockAll()
        {
            string value = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsUnlockAllObject, string.Empty);

            if (value != string.Empty)
            {
                MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.UnlockAlready);
                return;
            }
            PhoenixIAP.Instance.PurchaseButton(PhoenixIAPModel.TypePurchase.UnlockAll);
        }

        void BuyProductID()
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(PhoenixIAPModel.CurrentProductID);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    HudScript.Instance.HudDeactivated();
                }
            }
            // Otherwise ...
            else
            {
                // ... Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                HudScript.Instance.HudDeactivated();
            }
        }

        // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
        // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
        public void RestorePurchases()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.Internet);
                return;
            }
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... stop restoring. Consider either waiting longer, or retrying initialization.
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                HudScript.Instance.HudActivated();

                // Fetch the Apple store-specific subsystem.
                IAppleExtensions apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) =>
                {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then no purchases are available to be restored.
                    if (result)
                    {
                        string restoredPurchased = string.Empty;
                        int _productRestoredIter = 0;

                        foreach (var item in m_StoreController.products.all)
                        {
                            if (item.definition.type == ProductType.NonConsumable)
                            {
                                if (item.hasReceipt)
                                {
                                    if (_productRestoredIter == 0)
                                    {
                                        restoredPurchased = item.definition.storeSpecificId;
                                        _productRestoredIter++;
                                    }
                                    else
                                    {
                                        restoredPurchased = restoredPurchased + StringTable.噓 + item.definition.storeSpecificId;
                                    }
                                }
                            }
                        }
                        HudScript.Instance.HudDeactivated();
                        PhoenixIAP.Instance.RestorePurchaseDone(restoredPurchased);
                    }
                    else
                    {
                        HudScript.Instance.HudDeactivated();
                    }
                });
            }
            else
            {
                // We are not running on an Apple device. 
                // No action is needed
                HudScript.Instance.HudDeactivated();
            }
        }

        //  
        // --- IStoreListener
        //

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.

            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;

            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;
        }

        public string GetPrices(string prouctId)
        {
            if (m_StoreController == null)
            {
                return string.Empty;
            }
            return m_StoreController.products.WithStoreSpecificID(prouctId).metadata.localizedPriceString;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            HudScript.Instance.HudDeactivated();
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            HudScript.Instance.HudDeactivated();
            // A product has been purchased by this user.
            if (String.Equals(args.purchasedProduct.definition.id, PhoenixIAPModel.CurrentProductID, StringComparison.Ordinal))
            {
                if (PhoenixIAPModel.CurrentPurchaseType == PhoenixIAPModel.TypePurchase.Adblock)
                {
                    PhoenixIAP.Instance.AdblockDone(false);
                }

                else if (PhoenixIAPModel.CurrentPurchaseType == PhoenixIAPModel.TypePurchase.UnlockAll)
                {
                    PhoenixIAP.Instance.UnlockAllDone(false);
                }

                else if (PhoenixIAPModel.CurrentPurchaseType == PhoenixIAPModel.TypePurchase.Pro)
                {
                    PhoenixIAP.Instance.ProDone(false);
                }

                else if (PhoenixIAPModel.CurrentPurchaseType == PhoenixIAPModel.TypePurchase.VVIP)
                {
                    PhoenixIAP.Instance.VVIPDone(false);
                }

                else
                {
                    PhoenixIAP.Instance.BunchDone();
                }
            }

            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            HudScript.Instance.HudDeactivated();
        }
    }
}
