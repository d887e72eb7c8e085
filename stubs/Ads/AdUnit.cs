// Stand-in for the ad network (no ad server): an ad unit loads when asked; a shown full-screen ad is
// logged and closes, after which it must be loaded again, a rewarded one reporting its reward
// before it closes; a banner is shown and hidden.
using System;
using UnityEngine;

namespace Hoops.Ads.Network
{
    public enum AdFormat
    {
        Banner,
        Interstitial,
        Rewarded
    }

    public class AdUnit
    {
        readonly string _id;
        readonly AdFormat _format;

        public bool IsLoaded { get; private set; }

        public AdUnit(string id, AdFormat format)
        {
            _id = id;
            _format = format;
        }

        void Log(string what)
        {
            Debug.Log(string.Format("[Ads] {0} {1} {2}", _format, _id, what));
        }

        public void Load()
        {
            IsLoaded = true;
            Log("loaded");
        }

        public void Show(Action onReward)
        {
            if (!IsLoaded)
            {
                Log("not loaded");
                return;
            }
            Log("shown");
            if (_format == AdFormat.Banner) return;
            if (_format == AdFormat.Rewarded)
            {
                Log("reward earned");
                if (onReward != null) onReward();
            }
            IsLoaded = false;
            Log("closed");
        }

        public void Hide()
        {
            Log("hidden");
        }
    }
}
