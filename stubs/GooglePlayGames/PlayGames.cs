// Stand-in for Play Games (sign-in is not rebuilt): the configuration builder, InitializeInstance,
// DebugLogEnabled and Activate, which makes it Social's platform. A local player always signs in;
// scores, progress and the achievement and leaderboard screens are logged.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            /// <summary>
            /// This stub's builder offers no options, such as DOTween... rather Play Games'
            /// EnableSavedGames; Build ignores any configuration.
            /// </summary>
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;

        public static PlayGamesPlatform Instance { get; private set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance = new PlayGamesPlatform();
            Debug.Log("[PlayGames] initialized");
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            Debug.Log("[PlayGames] activated as the social platform");
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return this; }
        }

        /// <summary>
        /// This stub always signs in at once and reports success, whereas Play Games runs its
        /// sign-in flow, which can fail.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("[PlayGames] local player signed in");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log(string.Format("[PlayGames] score {0} posted to {1}", score, board));
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log(string.Format("[PlayGames] achievement {0} progress {1}", achievementID, progress));
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("[PlayGames] achievements screen shown");
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("[PlayGames] leaderboard screen shown: " + leaderboardId);
        }
    }
}
