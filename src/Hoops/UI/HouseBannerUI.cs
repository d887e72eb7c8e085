/*
 * Sizes the box image to a 300 by 250 ad, converted to pixels by the ads helper, plus 100 on each
 * axis as a frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Hoops;
using Hoops.Ads;
using Hoops.Util;

namespace Hoops.UI
{
    public class HouseBannerUI : BaseUI
    {
        public Image BoxImage;

        private void Start()
        {
            Vector2 boxSize = AdsHelper.AdSizeToPixel(new Vector3(300f, 250f));
            BoxImage.GetComponent<RectTransform>().sizeDelta = boxSize + new Vector2(100f,100f);
        }

        private void Update()
        {
        }

        public void OnClose()
        {
        }
    }
}
