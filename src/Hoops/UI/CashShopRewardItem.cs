/*
 * A free-cash row paid for by watching a rewarded video. Its 20-cash reward is built in Awake, so
 * it is ready before Start shows the amount. Update polls the video helper every 0.6 s to show
 * "Free", a countdown or a cycling dot animation. OnClick asks the helper to play the video and
 * grants the reward in its completion callback.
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
    public class CashShopRewardItem : MonoBehaviour
    {
        public GameObject Tag;
        public Text TagText;
        public Image Img;
        public Text ValueText;
        public Text FreeText;

        protected CashShopUI.CashData _data;
        protected float _nextUpdateTime_s;

        private void Awake()
        {
            _data = new CashShopUI.CashData()
            {
                index = "dia for diamarket1",
                value = 20,
                salePercent = 0,
                price = 0.99f
            };
        }

        private void Start()
        {
            Setup(_data);
        }

        private void Update()
        {
            // Throttle: the label is refreshed at most once per 0.6 s rather than every frame.
            if(_nextUpdateTime_s>Time.time)
                return;

            _nextUpdateTime_s = Time.time + 0.6f;

            if (AdsHelper.videoCash != null)
            {
                if (AdsHelper.videoCash.CanShow() == true)
                {
                    FreeText.text = "Free";
                }
                else
                {
                    int remainTime_s = AdsHelper.videoCash.WatchingRemainTime_s();
                    // With no time left but the video not showable, one dot is added per tick and
                    // the text is cleared once it reaches four characters. So "" becomes "·",
                    // "··", "···", then "" again, and a leftover "Free" is cleared on the first
                    // tick.
                    if(remainTime_s==0)
                    {
                        FreeText.text += "·";
                        if(FreeText.text.Length>=4)
                            FreeText.text = string.Empty;
                    }
                    else
                        FreeText.text = AdsHelper.videoCash.WatchingRemainTime_s_ToString();
                }
            }
        }

        public void Setup(CashShopUI.CashData data)
        {
            ValueText.text = data.value.ToString("+#");
        }

        public void OnClick()
        {
            AdsHelper.videoCash.TryShow(() =>
            {
                // Stamps the watch time on the helper, adds the cash and saves, all in the one
                // callback.
                AdsHelper.videoCash.lastWatchingTime_s = UtcTime.Now;
                Holder.UserModel.AddCash(_data.value);
                Holder.Instance.Save();
            });
        }
    }
}
