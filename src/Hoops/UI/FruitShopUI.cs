/*
 * Fruit shop screen. Start sets up each FruitShopItem row under ItemContent with the fruit data at
 * the same position, stopping at the shorter list. Rows are set up only here, so later changes
 * come from each row calling its own Setup.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Hoops.Data;
using Hoops.Model;
using Hoops.Game;

namespace Hoops.UI
{
    public class FruitShopUI : BaseUI
    {
        public Transform ItemContent;
        public List<FruitShopItem> FruitShopItemList;

        private void Start()
        {
            FruitShopItemList = ItemContent.GetComponentsInChildren<FruitShopItem>().ToList();

            List<FruitData> dataList = Holder.FruitData.GetList();
            int cn = Mathf.Min(FruitShopItemList.Count, dataList.Count);
            for(int loop = 0; loop < cn; ++loop)
            {
                FruitData data = dataList[loop];
                FruitShopItemList[loop].Setup(data);
            }
        }
    }
}
