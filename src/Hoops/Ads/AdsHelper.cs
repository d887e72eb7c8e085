/*
 * Keeps the game's ad slots in static fields over AdUnit. Init creates the six slots and asks each
 * to load. Ad wraps one unit: TryShow shows it when CanShow allows, and otherwise requests a load
 * so a later attempt can succeed. RewardVideo adds a five-minute cooldown counted from
 * lastWatchingTime_s, a public field that this class reads but never sets. AdSizeToPixel turns ad
 * sizes in dp into screen pixels.
 */
using System;
using UnityEngine;
using Hoops.Ads.Network;
using Hoops.Util;

namespace Hoops.Ads
{
    public static class AdsHelper
    {
        public class Ad
        {
            protected AdUnit _unit;

            public Ad(string id, AdFormat format)
            {
                _unit = new AdUnit(id, format);
            }

            public bool IsLoaded()
            {
                return _unit.IsLoaded;
            }

            public void Request()
            {
                _unit.Load();
            }

            /// <summary>
            /// Virtual so that RewardVideo can add its cooldown; TryShow decides through this
            /// check.
            /// </summary>
            public virtual bool CanShow()
            {
                return IsLoaded();
            }

            /// <summary>
            /// An ad that cannot show asks for a load instead.
            /// </summary>
            public void TryShow(Action onReward = null)
            {
                if (CanShow())
                {
                    _unit.Show(onReward);
                }
                else
                {
                    Request();
                }
            }

            public void TryHide()
            {
                _unit.Hide();
            }
        }

        /// <summary>
        /// A rewarded video that can be watched again only 5 minutes after lastWatchingTime_s.
        /// </summary>
        public class RewardVideo : Ad
        {
            public const int Cooldown_s = 300;
            public int lastWatchingTime_s;

            public RewardVideo(string id) : base(id, AdFormat.Rewarded)
            {
            }

            public override bool CanShow()
            {
                return IsLoaded() && WatchingRemainTime_s() == 0;
            }

            public int WatchingRemainTime_s()
            {
                // For a video watched at 1000, the time now is 1100 gives 200 seconds left; 1300
                // or later gives 0.
                return Math.Max(0, lastWatchingTime_s + Cooldown_s - UtcTime.Now);
            }

            public string WatchingRemainTime_s_ToString()
            {
                int remain_s = WatchingRemainTime_s();
                // Minutes and seconds, two digits each: 200 seconds shows 03:20; 100 minutes or
                // more shows three minute digits.
                return string.Format("{0:00}:{1:00}", remain_s / 60, remain_s % 60);
            }
        }

        public static Ad banner;
        public static Ad rewardVideo;
        public static Ad fullResult;
        public static Ad fullReturn;
        public static RewardVideo videoCash;
        public static RewardVideo videoCoin;

        public static void Init()
        {
            // Each Init replaces all six slots with new units and loads each of them again.
            banner = new Ad("YOUR_BANNER_ID", AdFormat.Banner);
            rewardVideo = new Ad("YOUR_REWARD_VIDEO_ID", AdFormat.Rewarded);
            fullResult = new Ad("YOUR_FULL_RESULT_ID", AdFormat.Interstitial);
            fullReturn = new Ad("YOUR_FULL_RETURN_ID", AdFormat.Interstitial);
            videoCash = new RewardVideo("YOUR_VIDEO_CASH_ID");
            videoCoin = new RewardVideo("YOUR_VIDEO_COIN_ID");

            foreach (Ad ad in new Ad[] { banner, rewardVideo, fullResult, fullReturn, videoCash, videoCoin })
            {
                ad.Request();
            }
        }

        /// <summary>
        /// Density-independent size (160 dp to the inch) to screen pixels.
        /// </summary>
        public static Vector2 AdSizeToPixel(Vector2 size_dp)
        {
            // At a Screen.dpi of 320 the factor is 2, so 50 dp becomes 100 pixels.
            return size_dp * (Screen.dpi / 160f);
        }
    }
}
