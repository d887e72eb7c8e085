/*
 * In-game HUD that rewrites the score and cash labels only when their values change, caching the
 * last shown numbers.
 */
using UnityEngine;
using UnityEngine.UI;
using Hoops.Model;
using Hoops.Game;

namespace Hoops.UI
{
    public class GameUI : BaseUI
    {
        public Text ScoreText;
        public Text CashText;

        int lastCash;
        int lastScore;

        public void Init()
        {
            // Seeds the cached cash from the saved user total.
            lastCash = Holder.UserModel.Cash;
            CashText.text = lastCash.ToString();
        }

        public void LogicUpdate(GameModel model)
        {
            if(lastScore != model.Score)
            {
                ScoreText.text = model.Score.ToString();
                lastScore = model.Score;
            }

            // The change is detected on the game model's cash, but the number stored and shown is
            // the user's saved total.
            if (lastCash != model.Cash)
            {
                lastCash = Holder.UserModel.Cash;
                CashText.text = lastCash.ToString();
            }
        }
    }
}
