/*
 * Tests of in-app purchases: a purchase not approved through Store leaves cash, no-ads and the
 * banner unchanged, an approved diamond pack adds its diamonds, approved no-ads hides the banner
 * at once and after a relaunch, and an unknown product stays Pending.
 */
using UnityEngine.Purchasing;
using Xunit;
using Galnovik;

namespace Hoops.Tests
{
    public class StoreTests
    {
        [Fact]
        public void RefusedPurchasesChangeNothing()
        {
            using var game = new TestGame();
            game.Click("GameController", "OnCashShop");
            Assert.Equal("$4.99", game.Ctrl.CashShopUI.ShopItemList[2].PriceText.text);
            game.Click("CashShopUI", "OnDiamond400");
            game.Click("GameController", "OnNoAds");
            Assert.Equal(0, game.User.Cash);
            Assert.False(game.User.hasNoAds);
            // A refused purchase logs no purchase event and leaves the banner shown.
            Assert.False(game.Logged("_purchase"));
            Assert.False(game.Logged("Banner YOUR_BANNER_ID hidden"));
        }

        [Fact]
        public void ApprovedPackAddsItsDiamonds()
        {
            using var game = new TestGame();
            Store.Approve(InAppPurchase.diamond1000);
            game.Click("CashShopUI", "OnDiamond1000");
            Assert.Equal(1000, game.User.Cash);
            Assert.True(game.Logged("Adbrix.buy(Diamond1000_purchase)"));
        }

        [Fact]
        public void ApprovedNoAdsHidesTheBannerNowAndAtTheNextStart()
        {
            using var game = new TestGame();
            Store.Approve(InAppPurchase.noads);
            game.Click("GameController", "OnNoAds");
            Assert.True(game.User.hasNoAds);
            Assert.True(game.Logged("Adbrix.buy(No_ad)"));
            Assert.True(game.Logged("Banner YOUR_BANNER_ID hidden"));

            // Approval is given again before the second start. There the user still has no-ads,
            // the ads button is disabled, and the banner is hidden again.
            game.Launch(() => Store.Approve(InAppPurchase.noads));
            Assert.True(game.User.hasNoAds);
            Assert.False(game.Ctrl.HudBottomUI.AdsButton.interactable);
            Assert.True(game.Logged("Banner YOUR_BANNER_ID hidden"));

            // After no-ads, going back to the title shows no full-screen ad.
            game.Click("GameController", "OnTitle");
            Assert.False(game.Logged("YOUR_FULL_RETURN_ID shown"));
        }

        [Fact]
        public void UnknownProductStaysPending()
        {
            using var game = new TestGame();
            // A product id the game does not know is left Pending rather than completed.
            var product = new Product("com.example.other", ProductType.Consumable);
            Assert.Equal(PurchaseProcessingResult.Pending, InAppPurchase.Instance.ProcessPurchase(new PurchaseEventArgs(product)));
        }
    }
}
