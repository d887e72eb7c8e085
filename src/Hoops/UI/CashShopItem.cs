/*
 * One paid cash pack row. Setup shows the pack amount, a fallback price and a sale tag, and
 * Refresh later swaps in the store's price, looked up by the row's position.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Hoops;
using Hoops.Ads;
using Hoops.Model;
using Hoops.Util;
using Hoops.Game;

namespace Hoops.UI
{
    public class CashShopItem : MonoBehaviour
    {
        public GameObject Tag;
        public Text TagText;
        public Image Img;
        public Text ValueText;
        public Text PriceText;

        private int index;

        void Start()
        {

        }

        public void Setup(int index, CashShopUI.CashData data)
        {
            this.index = index;

            // "+#" gives "+400" for 400; "0.##" shows 0.99 as "0.99" and 1.5 as "1.5".
            ValueText.text = data.value.ToString("+#");
            PriceText.text = data.price.ToString("0.##");

            // A sale of 20 shows the tag "-20%"; 0 hides it.
            if (data.salePercent != 0)
            {
                Tag.SetActive(true);
                TagText.text = String.Format("-{0}%", data.salePercent);
            }
            else
            {
                Tag.SetActive(false);
            }
        }

        public void Refresh()
        {
            PriceText.text = Galnovik.InAppPurchase.Instance.GetPrice(index);
        }

        public void OnClick()
        {
        }
    }
}
