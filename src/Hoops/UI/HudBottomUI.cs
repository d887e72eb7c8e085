using UnityEngine.UI;
using Galnovik;
using Hoops.Model;

namespace Hoops.UI
{
    /// <summary>
    /// The other HUD buttons call GameController's OnRingShop, OnFruitShop, OnCoinShop, OnCashShop,
    /// OnChallnege and OnNoAds directly.
    /// </summary>
    public class HudBottomUI : BaseUI
    {
        public Button AdsButton;
        /// <summary>
        /// Not interactable until the Play Games login succeeds.
        /// </summary>
        public Button AchievementButton;
        public Button LeaderboardButton;

        public void OnAchievement()
        {
            SocialHelper.Instance.OpenAchievement();
        }

        public void OnLeaderboard()
        {
            SocialHelper.Instance.OpenLeaderBoard();
        }

        public void OnSound()
        {
            Holder.UserModel.AudioMute = !Holder.UserModel.AudioMute;
            Holder.Instance.Save();
            GetController().PlaySound("BUTTON");
        }
    }
}
