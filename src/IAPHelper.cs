using UnityEngine;
using System.Collections;
using EasyFramework;
using InAppBilling;
using running;

/// <summary>
/// Orders real-money goods through the billing SDK and hands its answer back to the caller.
/// </summary>
public class IAPHelper : Singleton<IAPHelper>
{
    /// <summary>
    /// result holds [0] the order id, [1] the goods id, [2] (int)PurchaseInfo.GoodsType and [3]
    /// the data id of the goods; bSuccess is true only when the order was paid.
    /// </summary>
    public delegate void OnOrderFinish(bool bSuccess, params object[] result);

    /// <summary>
    /// The goods id is the SDK's paycode and the goods type its order type.
    /// </summary>
    public void MakePurchase(PurchaseInfo info, OnOrderFinish onOrderFinish)
    {
        Debug.Log("MakePurchase goods:" + info.goodsID + " type:" + info.goodsType + " data:" + info.dataID);
        Billing.Order(info.goodsID.ToString(), ((int)info.goodsType).ToString(), delegate(int code, Hashtable order)
        {
            bool bSuccess = (code == PurchaseCode.ORDER_OK);
            Debug.Log("Order " + order[Utils.MMIAPOrderID] + " finished, code:" + code + (bSuccess ? " paid" : " not paid"));
            if (onOrderFinish != null)
            {
                onOrderFinish(bSuccess, order[Utils.MMIAPOrderID], int.Parse((string)order[Utils.MMIAPPaycode]),
                    int.Parse((string)order[Utils.MMIAPOrderType]), info.dataID);
            }
        });
    }
}
