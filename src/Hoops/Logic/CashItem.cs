/*
 * Pickup that marks itself used and adds 1 cash through the game model when used, and labels
 * itself "+1" in a fixed color.
 */
using Hoops.Data;
using Hoops.Util;
using UnityEngine;
using UnityEngine.UI;

namespace Hoops.Logic
{
    public class CashItem : BaseItem
    {
        public CashItem()
        {
        }
        public override void OnUse()
        {
            IsUsed = true;
            Model.Holder.GameModel.CashUp(1);
        }

        public override string Text()
        {
            return "+1";
        }
        public override Color TextColor()
        {
            return new Color(88f / 255f, 177f / 255f, 226f / 255f);
        }

        /// <summary>
        /// Re-enabling clears IsUsed, so a reactivated object can be used again.
        /// </summary>
        private void OnEnable()
        {
            IsUsed = false;
        }
    }
}
