/*
 * One fruit row in the shop. Setup shows the fruit image if the player owns it, or else its coin
 * price and score bonus. OnClick selects an owned fruit and returns to the title, or buys a locked
 * one if the fruit order and the coin balance allow. A successful purchase calls Setup again, so
 * the row switches to its owned look.
 */
using UnityEngine;
using UnityEngine.UI;
using Hoops.Data;
using Hoops.Model;
using Hoops.Game;

namespace Hoops.UI
{
    public class FruitShopItem : MonoBehaviour
    {
        public GameObject Unlock;
        public GameObject Gold;
        public Image FruitImg;
        public Text GoldValue;
        public Text DescText;

        protected FruitData _data;
        
        public void Setup(FruitData data)
        {
			_data = data;
            // Ownership is checked by the fruit's Index string in the saved list.
            bool unlock = Holder.UserModel.HasFruit(data.Index);
            if (unlock)
            {
                Unlock.SetActive(true);
                Gold.SetActive(false);

                FruitImg.sprite = Resources.Load<Sprite>(data.ImgPath);
                FruitImg.SetNativeSize();
            }
            else
            {
                Unlock.SetActive(false);
                Gold.SetActive(true);

                GoldValue.text = data.Value.ToString();
                // An AddValue of 3 reads "+3 each fruit".
                DescText.text = string.Format("Give extra scores\n+{0} each fruit", data.AddValue);

                // upgrade Retention
                string nameStr1 = "Upgrade_fruit" + (_data.AddValue - 1).ToString();
                Galnovik.IGAWHelper.Instance.retention(nameStr1, null);	
            }
        }

        public void OnClick()
        {
            bool unlock = Holder.UserModel.HasFruit(_data.Index);
            if (unlock)
            {
                Holder.UserModel.FruitIndex = _data.Index;
                GameController.Instance.OnTitle();
            }
            else
            {
                // Fruits unlock in order: with LastBuyFruitNo at 2, only fruits numbered up to 3
                // can be bought.
                if (Holder.UserModel.CanBuyFruit(_data.Index))
                {
                    // Coins are taken only when the full price is covered; otherwise the coin shop
                    // opens instead.
                    if (Holder.UserModel.PayCoin(_data.Value))
                    {
                        Holder.UserModel.AddFruit(_data.Index);
                        GameController.Instance.PlaySound("NEW");

                        Setup(_data);
                    }
                    else
                    {
                        GameController.Instance.OnCoinShop();
                    }
                }
                else
                {
                    GameController.Instance.SetPopupUI(true, "Buy a previous fruit to unlock!", false);
                }
            }
        }        
    }
}
