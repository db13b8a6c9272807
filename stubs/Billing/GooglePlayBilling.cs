// Stand-in for Google Play billing (a billing service is not rebuilt). The store answers unpaid:
// a purchase fails and a restore finds nothing, unless a test's own call has marked the product
// bought (SetBought).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GooglePlayBilling
{
    static readonly HashSet<string> _bought = new HashSet<string>();

    public static void Purchase(string productId, Action<string, bool> onResult)
    {
        Host.Record("billing", "purchase " + productId);
        onResult(productId, _bought.Contains(productId));
    }

    public static void Restore(Action<string, bool> onResult)
    {
        Host.Record("billing", "restore");
        foreach (string productId in new List<string>(_bought))
        {
            onResult(productId, true);
        }
    }

    /// <summary>For tests only: the store reports the product as paid, or as not paid again.</summary>
    public static void SetBought(string productId, bool bought)
    {
        if (bought)
        {
            _bought.Add(productId);
        }
        else
        {
            _bought.Remove(productId);
        }
    }
}
