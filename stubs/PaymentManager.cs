// Stand-in for the billing service (not rebuilt): every purchase answers unpaid. Only a test's own
// call may set PaysInTest, and then a purchase pays the coins asked for.
using System;
using UnityEngine;

public class PaymentManager
{
    public static PaymentManager Instance { get; } = new PaymentManager();

    public bool PaysInTest { get; set; }

    public void BuyCoins(int count, Action<PayItem> success, Action fail)
    {
        Debug.Log("[Billing] buy " + count + " coins: " + (PaysInTest ? "paid" : "unpaid"));
        if (PaysInTest)
        {
            success(new PayItem { Value = count });
        }
        else
        {
            fail();
        }
    }
}
