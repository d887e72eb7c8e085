using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Galnovik;
using Hoops.Game;
using Hoops.Model;
using Hoops.Play;
using Hoops.UI;
using Hoops.Util;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Hoops.Tests
{
    /// <summary>
    /// A fresh launch of the game: the engine reset, the app's statics cleared, the start program's
    /// scene built and its first frames run.
    /// </summary>
    public class TestGame : IDisposable
    {
        readonly string _dataPath = Path.Combine(Path.GetTempPath(), "hoops-" + Guid.NewGuid());

        public TestGame()
        {
            Launch();
        }

        public void Launch(Action beforeStart = null)
        {
            Host.Reset();
            foreach (Type t in new[] { typeof(InAppPurchase), typeof(SocialHelper), typeof(IGAWHelper) })
            {
                t.GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            }
            typeof(GameOverUI).GetField("shareCount", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
            Host.DataPath = _dataPath;
            UnityEngine.Random.InitState(7);
            beforeStart?.Invoke();
            Scene.Start();
        }

        public GameController Ctrl => MonoSingleton<GameController>.Instance;
        public UserModel User => Holder.UserModel;

        public void Click(string name, string method) => Assert.Null(Scene.Click(name, method));
        public void Wait(float seconds) => Host.Run(seconds);
        public bool Logged(string text) => Host.Logs.Any(x => x.Contains(text));

        /// <summary>
        /// Runs frames until the round is over, at most the given seconds.
        /// </summary>
        public void WaitForGameOver(float seconds = 10f)
        {
            for (int i = 0; i < seconds * 60 && !Ctrl.IsGameOver; i++) Host.Frame();
            Assert.True(Ctrl.IsGameOver);
        }

        public void Dispose()
        {
            Assert.Empty(Host.Errors);
        }
    }
}
