/*
 * One coin pack row bought with cash. Setup shows the amounts and a sale tag, and OnClick either
 * trades the cash for coins or sends the player to the cash shop.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Hoops;
using Hoops.Model;
using Hoops.Util;
using Hoops.Game;

namespace Hoops.UI
{
    public class CoinShopItem : MonoBehaviour
    {
        public GameObject Tag;
        public Text TagText;
        public Image Img;
        public Text ValueText;
        public Text PriceText;

        protected CoinShopUI.CoinData _data;

        void Start()
        {

        }

        public void Setup(CoinShopUI.CoinData data)
        {
            _data = data;

            ValueText.text = data.value.ToString("+#");
            // "#" prints 80 as "80" but an integer 0 as an empty string.
            PriceText.text = data.price.ToString("#");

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

        public void OnClick()
        {
            // PayCash deducts only when the balance covers the whole price, so a failed check
            // leaves cash unchanged.
            if (Holder.UserModel.PayCash(_data.price))
            {
                Holder.UserModel.AddCoin(_data.value);
                GameController.Instance.PlaySound("NEW");
                // The event name is built from the pack size: for 40 coins, "Gold40_charge".
                Galnovik.IGAWHelper.Instance.retention("Gold" + _data.value.ToString() + "_charge", null);
            }
            else
            {
                // Move to cash shop
                GameController.Instance.OnCashShop();
            }
        }
    }
}
