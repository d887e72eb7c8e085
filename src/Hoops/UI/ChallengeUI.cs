/*
 * Challenge screen. On each show it writes the overall progress as the current index out of
 * MaxIndex. It then fills the current challenge panel, or hides it when there is no data for that
 * index.
 */
using UnityEngine;
using UnityEngine.UI;
using Hoops.Data;
using Hoops.Model;
using Hoops.Util;
using Hoops.Game;

namespace Hoops.UI
{
    public class ChallengeUI : BaseUI
    {
        public Text TotalProgressText;

        public GameObject Current;
        /// <summary>
        /// Static, so one total is shared by every instance; the 0-based current index is written
        /// directly against it.
        /// </summary>
        public static int MaxIndex = 50;
        public Text CurrentTitleText;
        public Text CurrentDescText;
        public Text CurrentProgressText;

        protected override void OnShow()
        {
            int challengeIndex = Holder.UserModel.CurrentChallengeIndex;
            var data = GetData(challengeIndex);

            if(data != null)
            {
                Current.SetActive(true);

                // Index 3 gives "3 / 50" here and "CHALLENGE 4" below.
                TotalProgressText.text = string.Format("{0} / {1}", challengeIndex, MaxIndex);

                CurrentTitleText.text = string.Format("CHALLENGE {0}", challengeIndex + 1);
                CurrentDescText.text = data.Desc;
                // The current count is written as a fixed 0 against the challenge's target value.
                CurrentProgressText.text = string.Format("{0} / {1}", 0, data.Value);
            }
            else
            {
                TotalProgressText.text = string.Format("{0} / {1}", challengeIndex, MaxIndex);

                Current.SetActive(false);
            }
        }

        Hoops.Model.Holder.ChallengeData GetData(int index)
        {
            return Holder.Instance.GetChallengeData(index);
        }
    }
}
