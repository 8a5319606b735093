/*
 * Builds one upgrade item record from the item table by ID: a localized name and description, an
 * icon name and a cost list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.DataModule
{
    public class UpdateData
    {
        public int UpdateItemID;
        public string ItemName;
        public string ItemDiscription;
        public string IconName;
        public List<int> CostList;
        public int listOrder;

        public UpdateData(int id)
        {
            UpdateItemID = id;
            JaldeLio.Table.Tab_ItemConfig config = JaldeLio.Table.TableManager.GetItemConfigByID(id);

            ItemName = Game.BaseModule.LanguageManager.GetWords(config.NameId);
            ItemDiscription = Game.BaseModule.LanguageManager.GetWords(config.DisId);
            IconName = config.Icon;

            CostList = new List<int>();

            // Keeps the cost slots that are not -1, in slot order. StoreController reads CostList
            // at the player's current level, from 0 to 4.
            for (int i = 0; i != 5; i++)
            {
                if (config.GetCostbyIndex(i) != -1)
                {
                    CostList.Add(config.GetCostbyIndex(i));
                }
            }

            listOrder = -1;
        }
    }
}
