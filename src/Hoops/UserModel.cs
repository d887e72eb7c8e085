/*
 * The player's saved state: currencies, best score, owned and selected rings and fruits, sound
 * setting, play counts, challenge progress and the no-ads purchase. The Has and Add methods keep
 * the owned lists free of duplicates. AddFruit also records the highest fruit number bought, so
 * CanBuyFruit can enforce buying fruits in order. The Pay methods deduct only when the balance
 * covers the full amount.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Hoops;
using Hoops.Util;
using Hoops.Data;
using Hoops.Ads;

namespace Hoops
{
    public class UserModel
    {
        public int  Cash;
        public int  Coin;
        public int  BestScore;

        /// <summary>
        /// Owned ring ids; RingIndex is the selected one.
        /// </summary>
        public List<String>     Rings;
        public String           RingIndex;

        public List<String>     Fruits;
        public String           FruitIndex;
        /// <summary>
        /// Highest fruit No the player has bought; starts at 0.
        /// </summary>
        public int              LastBuyFruitNo;

        public bool             AudioMute;

        public int              TotalPlayGame;
        public int              CurrentChallengeIndex;

        // IAPs
        public bool hasNoAds;

        public UserModel()
        {
            // A new player owns and has selected one starter ring and one starter fruit; currency
            // and scores start at 0.
            Rings = new List<String>() { "cat01_R02" };
            RingIndex = "cat01_R02";

            Fruits = new List<String> { "apple_R02" };
            FruitIndex = "apple_R02";
            LastBuyFruitNo = 0;

            AudioMute = false;

            CurrentChallengeIndex = 0;
            
            hasNoAds = false;
        }

        public bool HasRing(String index)
        {
            return (Rings.Contains(index));
        }

        public void AddRing(String index)
        {
            if (!HasRing(index))
            {
                Rings.Add(index);
            }
        }

        public bool HasFruit(String index)
        {
            return (Fruits.Contains(index));
        }

        public void AddFruit(String index)
        {
            if (!HasFruit(index))
            {
                Fruits.Add(index);

                FruitData data = Model.Holder.FruitData.Get(index);
                // Only raises the value, so buying an earlier fruit later keeps the highest
                // number.
                if (data.No > LastBuyFruitNo) LastBuyFruitNo = data.No;
            }
        }

        public bool CanBuyFruit(String index)
        {
            FruitData data = Model.Holder.FruitData.Get(index);
            // With LastBuyFruitNo at 0, fruits numbered 0 and 1 are buyable and 2 is not.
            return (data.No <= LastBuyFruitNo + 1);
        }

        public bool PayCash(int value)
        {
            // All or nothing: paying 50 with 30 cash returns false and keeps 30.
            bool enough = (Cash >= value);
            if (enough)
            {
                Cash -= value;
            }
            return (enough);
        }
        public void AddCash(int value)
        {
            Cash += value;
        }

        public bool PayCoin(int value)
        {
            bool enough = (Coin >= value);
            if (enough)
            {
                Coin -= value;
            }
            return (enough);
        }
        public void AddCoin(int value)
        {
            Coin += value;
        }
    }
}
