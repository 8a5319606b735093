/*
 * Builds an equipment record from one row of the equip table, looked up by ID, with the name and
 * description turned into localized text. The parameterless constructor fills placeholder values
 * instead.
 */
using UnityEngine;
using Game.BaseModule;
using JaldeLio.Table;

namespace Game.DataModule
{
    public class EquipData
    {
        public int equipID;
        public string equipName;
        public string equipDes;
        public string equipIcon_Name;
        public string equipEntiry_Name;
        public int equipLevel;
        public int coinPrice;
        public int dollorPeice;
        public int goods_id;
        public int kill_coin;
        public int listOrder;

        /// <summary>
        /// Placeholder record: the IDs and listOrder are -1, kill_coin is 10 and equipEntiry_Name
        /// stays null.
        /// </summary>
        public EquipData()
        {
            equipID = -1;
            equipName = string.Empty;
            equipDes = string.Empty;
            equipIcon_Name = string.Empty;
            listOrder = -1;
            equipLevel = 0;
            coinPrice = 0;
            dollorPeice = 0;
            goods_id = -1;
            kill_coin = 10;
        }

        public EquipData(int id)
        {
            equipID = id;
            // The id must exist in the table, because config is read without a null check.
            Tab_EquipConfig config = TableManager.GetEquipConfigByID(id);

            // A text ID of -1 gives the literal string "null" instead of a LanguageManager lookup.
            equipName = (config.NameId == -1) ? "null" : LanguageManager.GetWords(config.NameId);
            equipDes = (config.DesId == -1) ? "null" : LanguageManager.GetWords(config.DesId);
            equipIcon_Name = config.Icon2d;
            equipEntiry_Name = config.Equip3d;
            equipLevel = config.EquipLevel;
            coinPrice = config.Coin;
            dollorPeice = config.Dollor;
            listOrder = -1;
            goods_id = config.GoodsId;
            kill_coin = config.KillCoin;
        }
    }
}
