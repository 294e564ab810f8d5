// Stand-in for the app store's billing SDK. This is this project's own code, not the SDK's:
// billing is not rebuilt, so every payment answers "not paid".

/// <summary>
/// The store's answer to a payment.
/// </summary>
public class StoreResult
{
    public bool paid;
    /// <summary>
    /// Text for the player.
    /// </summary>
    public string message;
}

/// <summary>
/// Takes payments for store goods.
/// </summary>
public static class StoreSdk
{
    /// <summary>
    /// Asks the store to pay for goodsId; extra is passed on with the order (e.g. the player level).
    /// </summary>
    public static StoreResult Pay(string goodsId, string extra)
    {
        StoreResult result = new StoreResult();
        result.paid = false;
        result.message = "Payment was not completed.";
        return result;
    }
}
