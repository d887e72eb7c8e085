/*
 * Tests of the ad rewards and the house banner: the reward video's five-minute wait after
 * watching, the coin shop's free reward that pays once and then shows a countdown, and the banner
 * box's size derived from screen density. Each test launches a fresh game, and disposing it
 * asserts that no errors were logged.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Hoops.Ads;
using Hoops.Util;

namespace Hoops.Tests
{
    public class AdsTests
    {
        [Fact]
        public void RewardVideoWaitsFiveMinutesAfterWatching()
        {
            using var game = new TestGame();
            AdsHelper.RewardVideo video = AdsHelper.videoCash;
            Assert.True(video.CanShow());

            // Watched one second ago: 300 s minus 1 leaves 299, shown as "04:59". The range also
            // allows 298 in case a second passes between setting the time and reading it.
            video.lastWatchingTime_s = UtcTime.Now - 1;
            Assert.False(video.CanShow());
            Assert.InRange(video.WatchingRemainTime_s(), 298, 299);
            Assert.Matches("^04:5[89]$", video.WatchingRemainTime_s_ToString());

            // At exactly 300 s the remaining time is 0 and the video can be shown again, so the
            // wait ends inclusively.
            video.lastWatchingTime_s = UtcTime.Now - 300;
            Assert.Equal(0, video.WatchingRemainTime_s());
            Assert.True(video.CanShow());
        }

        [Fact]
        public void FreeCoinsComeOnlyFromTheReward()
        {
            using var game = new TestGame();
            game.Click("GameController", "OnCoinShop");
            game.Click("CoinShopRewardItem", "OnClick");
            Assert.Equal(10, game.User.Coin);
            Assert.Contains("\"Coin\":10", PlayerPrefs.GetString("usermodel", ""));

            // After a second the free label shows the countdown as mm:ss, and a second click pays
            // nothing.
            game.Wait(1f);
            Assert.Matches(new Regex("^0[45]:[0-5][0-9]$"), GameObject.Find("CoinShopRewardItem.FreeText").GetComponent<UnityEngine.UI.Text>().text);
            game.Click("CoinShopRewardItem", "OnClick");
            Assert.Equal(10, game.User.Coin);
        }

        [Fact]
        public void HouseBannerBoxIsTheAdSizeInPixelsPlus100()
        {
            using var game = new TestGame();
            Vector2 size = game.Ctrl.HouseBannerUI.BoxImage.GetComponent<RectTransform>().sizeDelta;
            // Screen.dpi is 320, so the scale is 2: the box is 300*2+100 = 700 wide and 250*2+100
            // = 600 high.
            float scale = Screen.dpi / 160f;
            Assert.Equal(300f * scale + 100f, size.x);
            Assert.Equal(250f * scale + 100f, size.y);
        }
    }
}
