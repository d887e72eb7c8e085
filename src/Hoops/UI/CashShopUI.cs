/*
 * Cash shop screen. Start gathers the CashShopItem rows under ItemContent in hierarchy order and
 * pairs them by position with four fixed packs; if the counts differ, only the shorter list's
 * length is set up. Each time the screen is shown, every row's price is replaced with the store's
 * price, and the cash video ad is requested if not yet loaded. The four purchase handlers each
 * start a store purchase and report a named purchase event from its completion callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Hoops.Model;
using Hoops.Util;
using Hoops.Game;

namespace Hoops.UI
{
    public class CashShopUI : BaseUI
    {
        /// <summary>
        /// One pack. index is a string tag, value the cash amount, and price a fallback shown until
        /// Refresh overwrites it. salePercent is the tag number, with 0 meaning no tag.
        /// </summary>
        public class CashData
        {
            public string index;
            public int value;
            public float price;
            public int salePercent;
        }

        protected List<CashData> _cashList;

        public Transform ItemContent;
        public List<CashShopItem> ShopItemList;

        private void Start()
        {
            ShopItemList = ItemContent.GetComponentsInChildren<CashShopItem>().ToList();

            _cashList = new List<CashData>()
            {
                new CashData() { index = "dia for diamarket1", value = 400, salePercent = 0, price = 0.99f },
                new CashData() { index = "dia for diamarket1", value = 1000, salePercent = 20, price = 1.99f },
                new CashData() { index = "dia for diamarket1", value = 3000, salePercent = 33, price = 4.99f },
                new CashData() { index = "dia for diamarket1", value = 5000, salePercent = 55, price = 6.99f },
            };

            // With three rows and four packs, only packs 0 to 2 are shown. The row index passed to
            // Setup is what Refresh later uses to ask the store for a price.
            int cn = Mathf.Min(ShopItemList.Count, _cashList.Count);
            for (int loop = 0; loop < cn; ++loop)
            {
                CashData data = _cashList[loop];
                ShopItemList[loop].Setup(loop, data);
            }
        }

        protected override void OnShow()
        {
            // update price
            for (int loop = 0; loop < ShopItemList.Count; ++loop)
            {
                ShopItemList[loop].Refresh();
            }

            // Requests a load ahead of time so the free-cash row has a video ready when tapped.
            if (!Ads.AdsHelper.videoCash.IsLoaded())
            {
                Ads.AdsHelper.videoCash.Request();
            }
        }

        public void OnDiamond400()
        {
            // The product id passed to Buy selects what the store sells; the callback runs after
            // the purchase and sends the matching event.
            Galnovik.InAppPurchase.Instance.Buy("com.meldeto.anlmalring.diamond400", () =>
            {
                Galnovik.IGAWHelper.Instance.buy("Diamond400_purchase", null);                
            });            
        }

        public void OnDiamond1000()
        {
            Galnovik.InAppPurchase.Instance.Buy("com.meldeto.anlmalring.diamond1000", () =>
            {
                Galnovik.IGAWHelper.Instance.buy("Diamond1000_purchase", null);
            });
        }

        public void OnDiamond3000()
        {
            Galnovik.InAppPurchase.Instance.Buy("com.meldeto.anlmalring.diamond3000", () =>
            {
                Galnovik.IGAWHelper.Instance.buy("Diamond3000_purchase", null);
            });
        }

        public void OnDiamond5000()
        {
            Galnovik.InAppPurchase.Instance.Buy("com.meldeto.anlmalring.diamond5000", () =>
            {
                Galnovik.IGAWHelper.Instance.buy("Diamond5000_purchase", null);
            });
        }
    }
}
