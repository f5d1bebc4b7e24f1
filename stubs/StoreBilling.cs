// Stand-in for the app store's billing service (not rebuilt): it takes a purchase request and
// answers it on the next poll, always "not paid". Only a test's own call to PayNextForTest makes
// the next answer "paid".
using System;

public static class StoreBilling
{
    private static string _pending;
    private static bool _payNext;

    public static void RequestPurchase(string productId)
    {
        Console.WriteLine("Store: purchase request " + productId);
        _pending = productId;
    }

    /// <summary>
    /// False while no request waits for its answer.
    /// </summary>
    public static bool PollAnswer(out string productId, out bool paid)
    {
        productId = _pending;
        paid = _payNext;
        if (_pending == null)
        {
            return false;
        }
        _pending = null;
        _payNext = false;
        return true;
    }

    public static void PayNextForTest()
    {
        _payNext = true;
    }
}
