/*
 * Holds one round's score and cash; CashUp adds the same amount to the saved user's cash as well.
 */
using UnityEngine;

using Hoops.Model;

public class GameModel
{
    public int Score { get; protected set; }
    public int Cash { get; set; }

    public void ScoreUp(int addvalue = 1)
    {
        Score += addvalue;
    }

    public void CashUp(int addValue = 1)
    {
        Holder.UserModel.Cash += addValue;
        Cash += addValue;
    }
}
