/*
 * Tests of a round of play: taps that score until game over, the best score and replay, which
 * items the ring takes, items left behind the view, the challenge panel after a round, muted
 * sound, and the object pool's growth. Rounds are driven by clicks, which call a named method on a
 * named object, and by frames run through Host.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Galnovik;
using Hoops.Game;
using Hoops.Logic;
using Hoops.Model;

namespace Hoops.Tests
{
    public class RoundTests
    {
        [Fact]
        public void TapsScoreUntilTheRimMeetsTheTrack()
        {
            using var game = new TestGame();
            // Four taps half a second apart keep the round going, and each tap plays the Jump
            // sound once.
            for (int i = 0; i < 4; i++)
            {
                game.Click("GameController", "Touch");
                game.Wait(0.5f);
            }
            Assert.False(game.Ctrl.IsGameOver);
            Assert.Equal(1, game.User.TotalPlayGame);
            Assert.Equal(4, Host.Logs.Count(x => x == "[Audio] Jump"));

            // With no more taps the round ends by itself. The score is at least one per tap and
            // becomes the best score.
            game.WaitForGameOver();
            int score = Holder.GameModel.Score;
            Assert.True(score >= 4);
            Assert.Equal(score, game.User.BestScore);
            Assert.True(game.Logged("[Audio] FAIL"));
            Assert.True(game.Logged("score " + score + " posted"));
            Assert.True(game.Logged("firstTimeExperience(Play1)"));
            Assert.Equal(score.ToString(), game.Ctrl.GameOverUI.ScoreText.text);

            // Three seconds after game over the game-over panel is active. Replay resets the round
            // score to 0 but keeps the best score.
            game.Wait(3f);
            Assert.True(game.Ctrl.GameOverUI.IsActive);
            game.Click("GameOverUI", "OnReplay");
            Assert.False(game.Ctrl.IsGameOver);
            Assert.Equal(0, Holder.GameModel.Score);
            Assert.Equal(score, game.User.BestScore);
        }

        [Fact]
        public void OnlyAnItemThroughTheMiddleIsTaken()
        {
            using var game = new TestGame();
            game.Click("GameController", "Touch");
            Vector3 ring = game.Ctrl.RingObj.transform.position;
            // Items are popped straight from the pools and placed by world position: a fruit at
            // the ring's centre, cash 60 below it, and a fruit at (45, 140), which the test treats
            // as the rim. After one frame only the first two are taken.
            FruitItem fruit = Place(game.Ctrl.Lines.FruitPool.Pop(), ring);
            fruit.ScoreValue = 5;
            CashItem cash = Place(game.Ctrl.Lines.CashPool.Pop(), ring + new Vector3(0f, -60f));
            FruitItem onRim = Place(game.Ctrl.Lines.FruitPool.Pop(), ring + new Vector3(45f, 140f));
            int cashBefore = game.User.Cash;
            Host.Frame();

            Assert.True(fruit.IsUsed);
            Assert.True(cash.IsUsed);
            Assert.False(onRim.IsUsed);
            // The score is 1 + 5: the tap's point plus the fruit's ScoreValue of 5. The cash
            // counts 1 in the round and 1 for the user.
            Assert.Equal(1 + 5, Holder.GameModel.Score);
            Assert.Equal(1, Holder.GameModel.Cash);
            Assert.Equal(cashBefore + 1, game.User.Cash);
            var labels = game.Ctrl.Holder.transform.GetComponentsInChildren<Text>();
            // Sorting the label texts descending makes the check independent of spawn order. After
            // 1.1 s the labels are gone.
            Assert.Equal(new[] { "+5", "+1" }, labels.Select(x => x.text).OrderByDescending(x => x));

            game.Wait(1.1f);
            Assert.Empty(game.Ctrl.Holder.transform.GetComponentsInChildren<Text>());
        }

        [Fact]
        public void ItemsBehindTheViewGoBackToTheirPools()
        {
            using var game = new TestGame();
            game.Click("GameController", "Touch");
            // Pausing the ring keeps the round alive for 30 s, so the lines scroll far.
            game.Ctrl.RingObj.SetPause(true);
            game.Wait(30f);

            Lines lines = game.Ctrl.Lines;
            // "behind" is 1000 units past the view's left edge, in the lines' local space. No
            // listed item is further back, and every item under the lines belongs to one of the
            // two lists.
            float behind = -lines.transform.localPosition.x - 1000f;
            Assert.All(lines.CashList, x => Assert.True(x.transform.localPosition.x >= behind));
            Assert.All(lines.FruitList, x => Assert.True(x.transform.localPosition.x >= behind));
            Assert.Equal(lines.CashList.Count + lines.FruitList.Count, lines.GetComponentsInChildren<BaseItem>().Length);
        }

        /// <summary>
        /// Activates a popped item, sets its world position, and returns it with its own type so
        /// callers can set its fields.
        /// </summary>
        static T Place<T>(T item, Vector3 position) where T : BaseItem
        {
            item.gameObject.SetActive(true);
            item.transform.position = position;
            return item;
        }

        [Fact]
        public void MetChallengeIsShownThenTheIndexMovesOn()
        {
            using var game = new TestGame();
            game.Click("GameController", "Touch");
            // Cash taken during this round completes the first challenge.
            Place(game.Ctrl.Lines.CashPool.Pop(), game.Ctrl.RingObj.transform.position);
            game.WaitForGameOver();

            // Three seconds after game over the achievement panel shows "CHALLENGE 1", with the
            // index still 0. Three seconds later the index has moved to 1 and the game-over panel
            // is showing.
            game.Wait(3f);
            Assert.True(game.Ctrl.ChallengeAchieveUI.IsActive);
            Assert.Equal("CHALLENGE 1", game.Ctrl.ChallengeAchieveUI.CurrentTitleText.text);
            Assert.Equal(0, game.User.CurrentChallengeIndex);
            game.Wait(3f);
            Assert.Equal(1, game.User.CurrentChallengeIndex);
            Assert.True(game.Ctrl.GameOverUI.IsActive);
        }

        [Fact]
        public void SoundsAreNotPlayedWhileMuted()
        {
            using var game = new TestGame();
            // With mute toggled on, a tap logs no Jump sound.
            game.Click("HudBottomUI", "OnSound");
            Assert.True(game.User.AudioMute);
            game.Click("GameController", "Touch");
            Assert.DoesNotContain("[Audio] Jump", Host.Logs);
        }

        [Fact]
        public void EmptyPoolGrowsByItsDefaultCount()
        {
            // The pool starts with 2 items. The third Pop finds it empty, grows it by the default
            // 2, and takes one, leaving 1.
            var pool = new ObjectPool<object>(2, () => new object(), x => x);
            pool.Pop();
            pool.Pop();
            pool.Pop();
            Assert.Equal(1, pool.Count);
        }
    }
}
