// Stand-in for Prime31's Google Play billing plug-in (not its code). Billing is not rebuilt: it answers
// unpaid, so a purchase grants nothing and raises no success. Only a test's own call raises one.
using System;
using UnityEngine;

public class GooglePurchase
{
    public string productId;
}

public static class GoogleIABManager
{
    public static event Action<GooglePurchase> purchaseSucceededEvent;

    /// <summary>For tests only: the game never calls it.</summary>
    public static void RaisePurchaseSucceeded(GooglePurchase purchase)
    {
        if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
    }
}

public static class GoogleIAB
{
    public static void init(string publicKey) { }

    public static void purchaseProduct(string sku) { Debug.Log("GoogleIAB: purchase of " + sku + " not paid"); }

    public static void consumeProduct(string sku) { Debug.Log("GoogleIAB: consumed " + sku); }
}
