/*
 * Builds a gift record from one row of the gift table by ID. The parameterless constructor sets
 * every numeric field to -1, the picture name to empty and the type to DUTY_GIFT.
 */
using UnityEngine;
using Game.BaseModule;

namespace Game.DataModule
{
    public class GiftData
    {
        public int giftID;
        public int charID;
        public int clothID;
        public string cloth_pic;
        public int equipID;
        public int coin_num;
        public int duty_time;
        public GiftType gift_type;
        public int min_time;
        public int max_time;
        public int wealth_tip;

        public GiftData()
        {
            giftID = -1;
            charID = -1;
            clothID = -1;
            cloth_pic = string.Empty;
            equipID = -1;
            coin_num = -1;
            duty_time = -1;
            gift_type = GiftType.DUTY_GIFT;
            min_time = -1;
            max_time = -1;
            wealth_tip = -1;
        }

        public GiftData(int id)
        {
            giftID = id;
            // The id must exist in the table, because config is used without a null check.
            JaldeLio.Table.Tab_GiftConfig config = JaldeLio.Table.TableManager.GetGiftConfigByID(id);

            charID = config.CharID;
            clothID = config.ClothID;
            cloth_pic = config.ClothPic;
            equipID = config.EquipID;
            coin_num = config.CoinNum;
            duty_time = config.DutyTime;
            // The table's DisType integer is cast straight to GiftType, so its values must match
            // the enum's.
            gift_type = (GiftType)config.DisType;
            min_time = config.MinTime;
            max_time = config.MaxTime;
            wealth_tip = config.WealthTip;
        }
    }
}
