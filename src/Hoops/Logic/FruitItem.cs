/*
 * Pickup that marks itself used and adds ScoreValue to the game score when used; Text shows that
 * value with a plus sign, so 50 gives "+50".
 */
using Hoops.Data;
using Hoops.Util;
using UnityEngine;
using UnityEngine.UI;

namespace Hoops.Logic
{
    public class FruitItem : BaseItem
    {
        public Image Img;
        public int ScoreValue;


        public FruitItem()
        {
        }

        public override void OnUse()
        {
            IsUsed = true;
            Model.Holder.GameModel.ScoreUp(ScoreValue);
        }

        public override string Text()
        {
            return "+" + ScoreValue.ToString();
        }
        public override Color TextColor()
        {
            return new Color(254f/255f,223f/255f,71f/255f);
        }

        /// <summary>
        /// Re-enabling clears IsUsed, so a reactivated item counts again.
        /// </summary>
        private void OnEnable()
        {
            IsUsed = false;
        }
    }
}
