/*
 * Coin shop screen. Start pairs the CoinShopItem rows found under ItemContent, in hierarchy order,
 * with four fixed packs priced in cash, up to the shorter of the two lists. Each show requests the
 * coin video ad if it is not loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Hoops.Ads;
using Hoops.Model;
using Hoops.Util;
using Hoops.Game;

namespace Hoops.UI
{
    public class CoinShopUI : BaseUI
    {
        /// <summary>
        /// One pack: value is the coins given, price the cash taken by PayCash, and salePercent the
        /// tag number, with 0 hiding the tag.
        /// </summary>
        public class CoinData
        {
            public string index;
            public int value;
            public int price;
            public int salePercent;
        }

        protected List<CoinData> _coinList;

        public Transform ItemContent;
        public List<CoinShopItem> ShopItemList;

        private void Start()
        {
            ShopItemList = ItemContent.GetComponentsInChildren<CoinShopItem>().ToList();

            _coinList = new List<CoinData>()
            {
                new CoinData() { index = "dia for diamarket1", value = 40, salePercent = 0, price = 80 },
                new CoinData() { index = "dia for diamarket1", value = 100, salePercent = 20, price = 160 },
                new CoinData() { index = "dia for diamarket1", value = 300, salePercent = 33, price = 400 },
                new CoinData() { index = "dia for diamarket1", value = 500, salePercent = 55, price = 560 },
            };

            int cn = Mathf.Min(ShopItemList.Count, _coinList.Count);
            for (int loop = 0; loop < cn; ++loop)
            {
                CoinData data = _coinList[loop];
                ShopItemList[loop].Setup(data);
            }
        }

        protected override void OnShow()
        {
            if (!Ads.AdsHelper.videoCoin.IsLoaded())
            {
                Ads.AdsHelper.videoCoin.Request();
            }
        }
    }
}
