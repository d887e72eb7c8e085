/*
 * A HUD panel that rewrites its cash and coin texts from the saved balances every frame while
 * IsActive, and leaves them alone otherwise.
 */
using UnityEngine.UI;
using Hoops.Model;

namespace Hoops.UI
{
    public class HudTopUI : BaseUI
    {
        public Text CashText;
        public Text CoinText;

        /// <summary>
        /// Keeps the saved balances current while visible.
        /// </summary>
        private void Update()
        {
            if (!IsActive)
            {
                return;
            }

            CashText.text = Holder.UserModel.Cash.ToString();
            CoinText.text = Holder.UserModel.Coin.ToString();
        }
    }
}
