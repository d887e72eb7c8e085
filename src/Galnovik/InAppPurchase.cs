/*
 * Sells in-app products through Unity IAP. The constructor registers four consumable diamond packs
 * and one non-consumable no-ads item, then starts store initialization, which finishes
 * asynchronously in OnInitialized. Buy stores an optional callback and asks the store controller
 * to start a purchase. The store then calls ProcessPurchase, which credits cash or sets the no-ads
 * flag on Holder.UserModel and runs the callback. Until OnInitialized has run, Buy only logs a
 * failure.
 */
using Hoops;
using Hoops.Ads;
using Hoops.Game;
using Hoops.Model;
using Hoops.Util;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.UI;

namespace Galnovik
{
    /// <summary>
    /// Pairs a store product ID with the amount of cash that ProcessPurchase adds when that ID is
    /// bought.
    /// </summary>
    public class InAppProduct
    {
        public string SKU { get; set; }
        public int Cash { get; set; }
    }

    public class InAppPurchase : IStoreListener
    {
        private static InAppPurchase _instance = null;
        #region 유니티 인앱
        IStoreController controller;
        IExtensionProvider extensions;
        /// <summary>
        /// Holds only the callback from the most recent Buy call; ProcessPurchase invokes it after
        /// crediting.
        /// </summary>
        System.Action OnPurchase = null;

        /// <summary>
        /// Holds only the diamond packs, so GetPrice indexes and the crediting loop in
        /// ProcessPurchase never reach the no-ads item, which is handled separately.
        /// </summary>
        public List<InAppProduct> Products;
        public const string prefix = "com.meldeto.anlmalring.";
        public const string diamond400 = "com.meldeto.anlmalring.diamond400";
        public const string diamond1000 = "com.meldeto.anlmalring.diamond1000";
        public const string diamond3000 = "com.meldeto.anlmalring.diamond3000";
        public const string diamond5000 = "com.meldeto.anlmalring.diamond5000";
        public const string noads = "com.meldeto.anlmalring.noads";

        public InAppPurchase()
        {
            this.Products = new List<InAppProduct>();
            this.Products.Add(new InAppProduct()
            { SKU = InAppPurchase.diamond400, Cash = 400 });
            this.Products.Add(new InAppProduct()
            { SKU = InAppPurchase.diamond1000, Cash = 1000 });
            this.Products.Add(new InAppProduct()
            { SKU = InAppPurchase.diamond3000, Cash = 3000 });
            this.Products.Add(new InAppProduct()
            { SKU = InAppPurchase.diamond5000, Cash = 5000 });

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (InAppProduct item in this.Products)
            {
                builder.AddProduct(item.SKU, ProductType.Consumable);
            }
            builder.AddProduct(noads, ProductType.NonConsumable);
            // Initialization is asynchronous; the store reports back to this object through
            // OnInitialized or OnInitializeFailed.
            UnityEngine.Purchasing.UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// Builds the single instance on first access, and that construction is what starts store
        /// setup, since Init does nothing.
        /// </summary>
        public static InAppPurchase Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new InAppPurchase();
                }
                return _instance;
            }
        }
        public void Init()
        {

        }
        private bool IsInitialized()
        {
            return controller != null && extensions != null;
        }

        public void Buy(string productId, Action onPurchase = null)
        {
            OnPurchase = onPurchase;
            if (IsInitialized())
            {
                var product = controller.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

                    controller.InitiatePurchase(productId);
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }

        /// <summary>
        /// Keeps the store handles that Buy and GetPrice need, then uses the no-ads receipt to
        /// restore the flag, disable the HUD ads button and hide the banner. Holder.UserModel and
        /// the GameController HUD must exist by the time this callback fires.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            this.controller = controller;
            this.extensions = extensions;
            UserModel userModel = Holder.UserModel;
            userModel.hasNoAds = controller.products.WithID(noads).hasReceipt;
            MonoSingleton<GameController>.Instance.HudBottomUI.AdsButton.interactable = !userModel.hasNoAds;
            if ( userModel.hasNoAds )
            {
                AdsHelper.banner.TryHide();
            }
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
        }
        /// <summary>
        /// Checks the purchased ID against the diamond packs first and then against the no-ads
        /// item; a match returns Complete, and any other ID returns Pending so that the transaction
        /// is left unfinished.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            foreach (InAppProduct iapProduct in this.Products)
            {
                //프로덕트 ID
                if (e.purchasedProduct.definition.id.Equals(iapProduct.SKU))
                {
                    // For example, buying the 1000 pack adds 1000 to the user's cash.
                    Holder.UserModel.Cash += iapProduct.Cash;
                    if (OnPurchase != null)
                    {
                        OnPurchase();
                    }
                    return PurchaseProcessingResult.Complete;
                }
            }
            if (e.purchasedProduct.definition.id.Equals(noads))
            {
                Holder.UserModel.hasNoAds = true;
                if (OnPurchase != null)
                {
                    OnPurchase();
                }
                return PurchaseProcessingResult.Complete;
            }
            return PurchaseProcessingResult.Pending;
        }
        public void OnPurchaseFailed(UnityEngine.Purchasing.Product i, PurchaseFailureReason p)
        {

        }
        #endregion 유니티 인앱
        /// <summary>
        /// Index follows the order of Products, so 0 is the 400 pack and 3 is the 5000 pack;
        /// returns an empty string when the store has no such product.
        /// </summary>
        public string GetPrice(int index)
        {
            var product = controller.products.WithID(Products[index].SKU);
            return product == null ? string.Empty : product.metadata.localizedPriceString;
        }
    }
}
