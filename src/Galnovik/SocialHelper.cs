/*
 * Wraps Play Games sign-in, the leaderboard and achievements behind Unity's Social API. Init
 * configures and activates PlayGamesPlatform, which makes it the Social provider, so Init must run
 * before Login or any reporting. Login records the authentication result, and PostScore submits a
 * score only after a successful login. The achievement methods unlock tiers by reporting full
 * progress for every threshold the given value has reached, and they ignore the result of each
 * report.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;
using UnityEngine;

namespace Galnovik
{
    public class SocialHelper
    {
        private static SocialHelper _instance = null;
        /// <summary>
        /// Set only by the callback in Login and read by PostScore; it starts false, so scores are
        /// dropped until a login succeeds.
        /// </summary>
        bool _logged = false;

        public static SocialHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SocialHelper();
                }
                return _instance;
            }
        }

        public void Init()
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();
        }

        public void Login(Action<bool> callback)
        {
            // Authenticate is asynchronous: the callback runs when the attempt ends and receives
            // true on success.
            Social.localUser.Authenticate((bool success) =>
            {
                _logged = success;
                callback(_logged);
            });
        }

        public void OpenAchievement()
        {
            Social.ShowAchievementsUI();
        }

        public void OpenLeaderBoard()
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
        }

        public void PostScore(int score)
        {
            if (_logged)
            {
                // The empty callback means a failed submission is silently ignored.
                Social.ReportScore(score, "YOUR_LEADERBOARD_ID", success => { });
            }
        }
        #region 업적
        /// <summary>
        /// Each tier is checked on its own, so every reached tier is reported again on each call.
        /// For example, 120 points reports the 100, 50, 25 and 10 tiers, and a value under 10
        /// reports nothing.
        /// </summary>
        public void OnAchievementPoint(int point)
        {
            if (point >= 200)
            {
                // Reporting progress of 100.0 marks the achievement as complete.
                Social.ReportProgress("YOUR_ACHIEVEMENT_POINT_200_ID", 100.0d, success => { });
            }
            if (point >= 100)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_POINT_100_ID", 100.0d, success => { });
            }
            if (point >= 50)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_POINT_50_ID", 100.0d, success => { });
            }
            if (point >= 25)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_POINT_25_ID", 100.0d, success => { });
            }
            if (point >= 10)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_POINT_10_ID", 100.0d, success => { });
            }
        }

        /// <summary>
        /// Same scheme with play-count tiers of 50, 500 and 2500; a count of 600 reports the 500
        /// and 50 tiers.
        /// </summary>
        public void OnAchievementPlay(int count)
        {
            if (count >= 2500)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_PLAY_2500_ID", 100.0d, success => { });
            }
            if (count >= 500)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_PLAY_500_ID", 100.0d, success => { });
            }
            if (count >= 50)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_PLAY_50_ID", 100.0d, success => { });
            }
        }

        /// <summary>
        /// The tiers are checked in ascending order, which changes only the order of the reports; a
        /// count of 13 reports the 4, 8 and 12 tiers.
        /// </summary>
        public void OnAchievementHoops(int count)
        {
            if (count >= 4)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_HOOPS_4_ID", 100.0d, success => { });
            }
            if (count >= 8)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_HOOPS_8_ID", 100.0d, success => { });
            }
            if (count >= 12)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_HOOPS_12_ID", 100.0d, success => { });
            }
            if (count >= 16)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_HOOPS_16_ID", 100.0d, success => { });
            }
            if (count >= 20)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_HOOPS_20_ID", 100.0d, success => { });
            }
            if (count >= 25)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_HOOPS_25_ID", 100.0d, success => { });
            }
        }

        /// <summary>
        /// Four tiers from 25 to 100 in steps of 25; a count of 80 reports the 25, 50 and 75 tiers.
        /// </summary>
        public void OnAchievementChallenges(int count)
        {
            if (count >= 25)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_CHALLENGES_25_ID", 100.0d, success => { });
            }
            if (count >= 50)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_CHALLENGES_50_ID", 100.0d, success => { });
            }
            if (count >= 75)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_CHALLENGES_75_ID", 100.0d, success => { });
            }
            if (count >= 100)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_CHALLENGES_100_ID", 100.0d, success => { });
            }
        }
        #endregion 업적
    }
}
