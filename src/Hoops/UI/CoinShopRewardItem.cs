/*
 * Free-coin counterpart of the cash reward row. A fixed 10-coin reward is prepared in Awake and
 * shown in Start, and Update polls the coin video helper every 0.6 s for its label. OnClick plays
 * the video and credits the coins when it completes.
 */
using UnityEngine;
using UnityEngine.UI;
using Hoops;
using Hoops.Ads;
using Hoops.Model;
using Hoops.Util;
using Hoops.Game;

namespace Hoops.UI
{
    public class CoinShopRewardItem : MonoBehaviour
    {
        public GameObject Tag;
        public Text TagText;
        public Image Img;
        public Text ValueText;
        public Text FreeText;

        protected CoinShopUI.CoinData _data;
        protected float _nextUpdateTime_s;

        private void Awake()
        {
            _data = new CoinShopUI.CoinData()
            {
                index = string.Empty,
                value = 10,
                salePercent = 0,
                price = 0
            };
        }

        private void Start()
        {
            Setup(_data);
        }

        private void Update()
        {
            // Polling is spaced 0.6 s apart, so the dot animation below also advances at that
            // pace.
            if (_nextUpdateTime_s > Time.time)
                return;

            _nextUpdateTime_s = Time.time + 0.6f;

            if (AdsHelper.videoCoin != null)
            {
                if (AdsHelper.videoCoin.CanShow() == true)
                {
                    FreeText.text = "Free";
                }
                else
                {
                    int remainTime_s = AdsHelper.videoCoin.WatchingRemainTime_s();
                    // No time left but not showable: a dot is appended each tick and the label is
                    // wiped once it reaches four characters, giving a four-step cycle of about 2.4
                    // s.
                    if (remainTime_s == 0)
                    {
                        FreeText.text += "·";
                        if (FreeText.text.Length >= 4)
                            FreeText.text = string.Empty;
                    }
                    else
                        FreeText.text = AdsHelper.videoCoin.WatchingRemainTime_s_ToString();
                }
            }
        }

        public void Setup(CoinShopUI.CoinData data)
        {
            ValueText.text = data.value.ToString("+#");
        }

        public void OnClick()
        {
            AdsHelper.videoCoin.TryShow(() =>
            {
                // Watch time, coin credit and save all happen inside the completion callback, so
                // nothing is granted if the helper never calls it.
                AdsHelper.videoCoin.lastWatchingTime_s = UtcTime.Now;
                Holder.UserModel.AddCoin(_data.value);
                Holder.Instance.Save();
            });
        }
    }
}
