// Stands in for the store's billing service: nothing is paid unless the process itself marked it.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Own API. Purchase answers whether the product is paid; only MarkPaid, called in this
/// process (by a test), makes it so.
/// </summary>
public static class Billing
{
    private static readonly HashSet<string> Paid = new HashSet<string>();

    public static void Purchase(string productId, Action<bool> onResult)
    {
        bool paid = Paid.Contains(productId);
        Debug.Log("Billing: " + productId + (paid ? " paid" : " not paid"));
        onResult(paid);
    }

    public static void MarkPaid(string productId)
    {
        Paid.Add(productId);
    }
}
