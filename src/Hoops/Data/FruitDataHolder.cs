/*
 * Holds a fixed table of 25 fruit entries built in the constructor and looks them up either by
 * their Index string or by list position. The entries follow a regular pattern: No runs from 0 to
 * 24 and equals the entry's position, Value is 200 plus 50 per step, and AddValue is No plus one.
 * Only the constructor assigns the list.
 */
using System;
using System.Collections.Generic;

namespace Hoops.Data
{
    public class FruitDataHolder
    {
        /// <summary>
        /// Get(int) uses list position, which matches No for the entries built here.
        /// </summary>
        protected List<FruitData> _fruitList;

        public FruitDataHolder()
        {
            _fruitList = new List<FruitData>()
            {
                new FruitData()
                {
                    // Worked example of the pattern: entry 10 is kiwi_R02 with Value 200 + 50 × 10
                    // = 700 and AddValue 11, and the last entry, 24, has Value 1400 and AddValue
                    // 25.
                    No = 0, Index = "apple_R02", Value = 200, AddValue=1
                },
                new FruitData()
                {
                    No = 1, Index = "apricot_R02", Value = 250,AddValue=2
                },
                new FruitData()
                {
                    No = 2, Index = "avocado_R02", Value = 300,AddValue=3
                },
                new FruitData()
                {
                    No = 3, Index = "banana_R02", Value = 350, AddValue=4
                },
                new FruitData()
                {
                    No = 4, Index = "black berry_R02", Value = 400, AddValue=5
                },
                new FruitData()
                {
                    No = 5, Index = "blue berry_R02", Value = 450, AddValue=6
                },
                new FruitData()
                {
                    No = 6, Index = "cherry_R02", Value = 500, AddValue=7
                },
                new FruitData()
                {
                    No = 7, Index = "coconut_R02", Value = 550, AddValue=8
                },
                new FruitData()
                {
                    No = 8, Index = "plum_R02", Value = 600, AddValue=9
                },
                new FruitData()
                {
                    No = 9, Index = "grape_R02", Value = 650, AddValue=10
                },
                new FruitData()
                {
                    No = 10, Index = "kiwi_R02", Value = 700, AddValue=11
                },
                new FruitData()
                {
                    No = 11, Index = "tangerin_R02", Value = 750, AddValue=12
                },
                new FruitData()
                {
                    No = 12, Index = "lemon_R02", Value = 800, AddValue=13
                },
                new FruitData()
                {
                    No = 13, Index = "lime_R02", Value = 850, AddValue=14
                },
                new FruitData()
                {
                    No = 14, Index = "mango_R02", Value = 900, AddValue=15
                },
                new FruitData()
                {
                    No = 15, Index = "melon_R02", Value = 950, AddValue=16
                },
                new FruitData()
                {
                    No = 16, Index = "watermelon_R02", Value = 1000, AddValue=17
                },
                new FruitData()
                {
                    No = 17, Index = "korean melon_R02", Value = 1050, AddValue=18
                },
                new FruitData()
                {
                    No = 18, Index = "pear_R02", Value = 1100, AddValue=19
                },
                new FruitData()
                {
                    No = 19, Index = "gam_R02", Value = 1150, AddValue=20
                },
                new FruitData()
                {
                    No = 20, Index = "pineapple_R02", Value = 1200, AddValue=21
                },
                new FruitData()
                {
                    No = 21, Index = "strawberry_R02", Value = 1250, AddValue=22
                },
                new FruitData()
                {
                    No = 22, Index = "tomato_R02", Value = 1300, AddValue=23
                },
                new FruitData()
                {
                    No = 23, Index = "orange_R02", Value = 1350, AddValue=24
                },
                new FruitData()
                {
                    No = 24, Index = "peach_R02", Value = 1400, AddValue=25
                }
            };
        }

        /// <summary>
        /// Runs a linear search that compares Index strings exactly, including case and spaces as
        /// in "black berry_R02". Returns null when nothing matches, and the first match if
        /// duplicates were added.
        /// </summary>
        public FruitData Get(string index)
        {
            return _fruitList.Find(x => x.Index == index);
        }

        /// <summary>
        /// Looks up by list position rather than searching for No; an index outside 0 to 24 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public FruitData Get(int index)
        {
            return _fruitList[index];
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers that add, remove or reorder entries
        /// change what both Get overloads see.
        /// </summary>
        public List<FruitData> GetList()
        {
            return _fruitList;
        }
    }
}
