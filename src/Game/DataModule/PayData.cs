/*
 * Builds a coin pack record from the pay table by ID, with a localized name and description.
 */
using UnityEngine;
using Game.BaseModule;

namespace Game.DataModule
{
    public class PayData
    {
        public int payID;
        public string payName;
        public string payDiscription;
        public int coin_mun;
        public int cost_num;
        public int goods_id;
        public int listOrder;

        public PayData(int id)
        {
            payID = id;
            JaldeLio.Table.Tab_PayConfig config = JaldeLio.Table.TableManager.GetPayConfigByID(id);

            payName = LanguageManager.GetWords(config.NameId);
            payDiscription = LanguageManager.GetWords(config.DisId);
            coin_mun = config.CoinNum;
            cost_num = config.CostMoney;
            // StoreController names each pay item after goods_id and matches purchase results back
            // to the pack by it.
            goods_id = config.GoodId;
            // Stays -1 until CreatePayItem gives the entry its place.
            listOrder = -1;
        }
    }
}
