/*
 * Shown when a challenge is achieved: on each show it displays the current challenge's number,
 * counted from 1, and its description.
 */
using UnityEngine;
using UnityEngine.UI;
using Hoops.Data;
using Hoops.Model;
using Hoops.Util;
using Hoops.Game;

namespace Hoops.UI
{
    public class ChallengeAchieveUI : BaseUI
    {
        public Text CurrentTitleText;
        public Text CurrentDescText;

        protected override void OnShow()
        {
            int challengeIndex = Holder.UserModel.CurrentChallengeIndex;
            var data = GetData(challengeIndex);

            // Without data for the index, the texts keep whatever they showed last.
            if(data != null)
            {
                // Index 0 shows "CHALLENGE 1".
                CurrentTitleText.text = string.Format("CHALLENGE {0}", challengeIndex+1);
                CurrentDescText.text = data.Desc;
            }
            else
            {
                new System.Exception();
            }
        }

        Hoops.Model.Holder.ChallengeData GetData(int index)
        {
            return Holder.Instance.GetChallengeData(index);
        }
    }
}
