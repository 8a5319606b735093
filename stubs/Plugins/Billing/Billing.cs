// Stand-in for the in-app billing SDK: takes orders and answers each one a frame later. It answers
// every order unpaid; only a test's own call to Billing.TestAnswerPaid, the tests' handle and not
// the SDK's, makes it answer paid.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace InAppBilling
{
    /// <summary>The codes an order is answered with.</summary>
    public static class PurchaseCode
    {
        public const int ORDER_OK = 102;
        public const int BILL_CANCEL_FAIL = 401;
    }

    public static class Billing
    {
        static bool answerPaid;
        static int orderCount;
        static BillingAnswers answers;

        /// <summary>
        /// Orders the goods of paycode. In a later frame onFinish gets the code (ORDER_OK paid,
        /// BILL_CANCEL_FAIL not paid) and the order's fields as strings: "Paycode", "OrderID" and
        /// "OrderType" (as given).
        /// </summary>
        public static void Order(string paycode, string orderType, Action<int, Hashtable> onFinish)
        {
            orderCount++;
            Hashtable info = new Hashtable();
            info["Paycode"] = paycode;
            info["OrderID"] = orderCount.ToString("D10");
            info["OrderType"] = orderType;
            int code = answerPaid ? PurchaseCode.ORDER_OK : PurchaseCode.BILL_CANCEL_FAIL;

            if (answers == null)
            {
                GameObject go = new GameObject("InAppBilling");
                UnityEngine.Object.DontDestroyOnLoad(go);
                answers = go.AddComponent<BillingAnswers>();
            }
            answers.pending.Add(delegate { onFinish(code, info); });
        }

        /// <summary>For tests only: the orders placed after it are answered paid (true) or unpaid (false).</summary>
        public static void TestAnswerPaid(bool paid)
        {
            answerPaid = paid;
        }
    }

    /// <summary>Hands the answers of the orders to the callers on its next Update.</summary>
    class BillingAnswers : MonoBehaviour
    {
        internal List<Action> pending = new List<Action>();

        void Update()
        {
            List<Action> due = new List<Action>(pending);
            pending.Clear();
            foreach (Action answer in due) answer();
        }
    }
}
