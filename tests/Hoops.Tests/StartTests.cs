/*
 * Tests of what a start does: which panels are visible and interactable, saved data surviving a
 * restart, a different saved version wiping the data, and the ring's back half and the scrolling
 * background.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Hoops.Game;
using Hoops.Model;
using Hoops.UI;

namespace Hoops.Tests
{
    public class StartTests
    {
        [Fact]
        public void TitleAndHudsAreTheVisiblePanelsAfterStart()
        {
            using var game = new TestGame();
            // A panel counts as visible when it is active and its CanvasGroup is interactable. The
            // expected order follows the order of the children.
            var visible = game.Ctrl.GetComponentsInChildren<BaseUI>().Where(x => x.IsActive && x.GetComponent<CanvasGroup>().interactable).Select(x => x.name);
            Assert.Equal(new[] { "GameTitleUI", "HudTopUI", "HudBottomUI" }, visible);
            Assert.True(game.Logged("Adbrix.retention(BI)"));
            Assert.True(game.Ctrl.HudBottomUI.AchievementButton.interactable);
            Assert.True(game.Ctrl.HudBottomUI.AdsButton.interactable);
            Assert.True(game.Logged("Banner YOUR_BANNER_ID shown"));
        }

        [Fact]
        public void SavedDataIsRestoredOnTheNextStart()
        {
            using var game = new TestGame();
            game.User.Coin = 123;
            game.User.BestScore = 45;
            game.User.CurrentChallengeIndex = 3;
            // Launch reuses the same data path, so the new start reads back what was saved before
            // the quit.
            Host.Quit();

            game.Launch();
            Assert.Equal(123, Holder.UserModel.Coin);
            Assert.Equal(45, Holder.UserModel.BestScore);
            Assert.Equal(3, Holder.UserModel.CurrentChallengeIndex);
        }

        [Fact]
        public void AnOtherSavedVersionClearsEverything()
        {
            using var game = new TestGame();
            game.User.Coin = 123;
            Host.Quit();
            // Saving "version" one below Holder.Version before the start makes the game discard
            // its saved data, so the coins go back to 0.
            game.Launch(() => PlayerPrefs.SetInt("version", Holder.Version - 1));
            Assert.Equal(0, Holder.UserModel.Coin);
        }

        [Fact]
        public void BackHalfFollowsTheRingAndBackgroundScrolls()
        {
            using var game = new TestGame();
            game.Click("GameController", "Touch");
            game.Wait(0.2f);
            Transform ring = game.Ctrl.RingObj.transform;
            Transform back = GameObject.Find("RingBack").transform;
            Assert.Equal(ring.position.y, back.position.y, 3);
            // The back half stays at the ring's height, one unit to its left, compared to 3
            // decimal places.
            Assert.Equal(ring.position.x - 1f, back.position.x, 3);

            var background = Object.FindObjectOfType<Background>();
            float x = background.Img0.transform.localPosition.x;
            game.Wait(5f);
            // In 5 s Img0 moves 72 units left, about 14.4 per second, compared to 0 decimal
            // places.
            Assert.Equal(x - 72f, background.Img0.transform.localPosition.x, 0);
        }
    }
}
