/*
 * Tests of the shops and menus: buying and then choosing a fruit, too few coins, buying out of
 * order, coin packs paid in cash, the challenge panel's texts, the back key, and sharing the
 * score. Outcomes are checked through the user's balances, logged sound and event strings, and
 * which panels are active.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Hoops.UI;

namespace Hoops.Tests
{
    public class ShopTests
    {
        [Fact]
        public void NextFruitIsBoughtThenSelectedForTheNextRound()
        {
            using var game = new TestGame();
            // 300 coins minus the first fruit's price of 250 leaves 50. The next test uses 249,
            // one coin short.
            game.User.Coin = 300;
            game.Click("GameController", "OnFruitShop");
            game.Click("FruitShopItem1", "OnClick");
            Assert.Equal(50, game.User.Coin);
            Assert.True(game.User.HasFruit("apricot_R02"));
            Assert.True(game.Logged("[Audio] NEW"));
            Assert.True(GameObject.Find("FruitShopItem1.Unlock").activeSelf);

            // Clicking a fruit already owned selects it and returns to the title, and every fruit
            // on the lines takes a ScoreValue of 2.
            game.Click("FruitShopItem1", "OnClick");
            Assert.Equal("apricot_R02", game.User.FruitIndex);
            Assert.True(game.Ctrl.GameTitleUI.IsActive);
            Assert.All(game.Ctrl.Lines.FruitList, x => Assert.Equal(2, x.ScoreValue));
        }

        [Fact]
        public void FruitWithTooFewCoinsOpensTheCoinShop()
        {
            using var game = new TestGame();
            game.User.Coin = 249;
            game.Click("FruitShopItem1", "OnClick");
            Assert.Equal(249, game.User.Coin);
            Assert.False(game.User.HasFruit("apricot_R02"));
            Assert.True(game.Ctrl.CoinShopUI.IsActive);
        }

        [Fact]
        public void FruitOutOfOrderShowsThePopup()
        {
            using var game = new TestGame();
            game.User.Coin = 1000;
            // Item 3, with the item before it not owned, spends nothing and opens the popup with
            // that text. OnClose hides the popup.
            game.Click("FruitShopItem3", "OnClick");
            Assert.Equal(1000, game.User.Coin);
            Assert.True(game.Ctrl.PopupUI.IsActive);
            Assert.Equal("Buy a previous fruit to unlock!", game.Ctrl.PopupUI.DescText.text);
            game.Click("PopupUI", "OnClose");
            Assert.False(game.Ctrl.PopupUI.IsActive);
        }

        [Fact]
        public void CoinPackIsPaidInCashOrSendsToTheCashShop()
        {
            using var game = new TestGame();
            // Pack 0 costs 80 cash for 40 coins: 100 - 80 = 20. Pack 1 costs more than the
            // remaining 20, so both balances stay the same and the cash shop opens.
            game.User.Cash = 100;
            game.Click("CoinShopItem0", "OnClick");
            Assert.Equal(20, game.User.Cash);
            Assert.Equal(40, game.User.Coin);
            Assert.True(game.Logged("Adbrix.retention(Gold40_charge)"));

            game.Click("CoinShopItem1", "OnClick");
            Assert.Equal(20, game.User.Cash);
            Assert.Equal(40, game.User.Coin);
            Assert.True(game.Ctrl.CashShopUI.IsActive);
        }

        [Fact]
        public void ChallengeScreenShowsTheCurrentChallengeOrOnlyTheTotal()
        {
            using var game = new TestGame();
            // Titles count from 1, so index 1 is "CHALLENGE 2", and the total progress shows the
            // index out of 50. At index 50 every challenge is done: the total reads 50 / 50 and
            // the current challenge is hidden.
            game.User.CurrentChallengeIndex = 1;
            game.Click("GameController", "OnChallnege");
            ChallengeUI ui = game.Ctrl.ChallengeUI;
            Assert.Equal("1 / 50", ui.TotalProgressText.text);
            Assert.Equal("CHALLENGE 2", ui.CurrentTitleText.text);
            Assert.Equal("Get 3 fruits in a game play", ui.CurrentDescText.text);
            Assert.Equal("0 / 3", ui.CurrentProgressText.text);

            game.User.CurrentChallengeIndex = 50;
            game.Click("GameController", "OnChallnege");
            Assert.Equal("50 / 50", ui.TotalProgressText.text);
            Assert.False(ui.Current.activeSelf);
        }

        [Fact]
        public void BackKeyLeavesAPanelThenOpensTheQuitPopup()
        {
            using var game = new TestGame();
            game.Click("GameController", "OnFruitShop");
            // One Escape frame takes the fruit shop back to the title. Another press right away
            // does nothing, but a press 0.6 s later opens the quit popup.
            Host.HoldKey(KeyCode.Escape);
            Host.Frame();
            Assert.True(game.Ctrl.GameTitleUI.IsActive);
            Assert.False(game.Ctrl.FruitShopUI.IsActive);

            Host.HoldKey(KeyCode.Escape);
            Host.Frame();
            Assert.False(game.Ctrl.QuitPopupUI.IsActive);
            game.Wait(0.6f);
            Host.HoldKey(KeyCode.Escape);
            Host.Frame();
            Assert.True(game.Ctrl.QuitPopupUI.IsActive);

            // OnQuit goes through Application.Quit, which tells Host to quit.
            game.Click("QuitPopupUI", "OnQuit");
            Assert.True(Host.HasQuit);
        }

        [Fact]
        public void BackKeyDoesNothingDuringARound()
        {
            using var game = new TestGame();
            // During a round Escape neither opens the quit popup nor leaves the game panel.
            game.Click("GameController", "Touch");
            Host.HoldKey(KeyCode.Escape);
            Host.Frame();
            Assert.False(game.Ctrl.QuitPopupUI.IsActive);
            Assert.True(game.Ctrl.GameUI.IsActive);
        }

        [Fact]
        public void ShareSendsTheShownScore()
        {
            using var game = new TestGame();
            game.Click("GameController", "Touch");
            game.WaitForGameOver();
            // Each share captures screenshot.png and posts the shown score. The first-share event
            // is logged only once, and the second share logs Share2. The count starts at 0 because
            // TestGame clears shareCount on each launch.
            game.Click("GameOverUI", "OnShare");
            game.Click("GameOverUI", "OnShare");
            Assert.True(game.Logged("CaptureScreenshot screenshot.png"));
            Assert.True(game.Logged("I got " + game.Ctrl.GameOverUI.ScoreText.text + " points"));
            Assert.Equal(1, Host.Logs.Count(x => x.Contains("firstTimeExperience(Share")));
            Assert.True(game.Logged("retention(Share2)"));
        }
    }
}
