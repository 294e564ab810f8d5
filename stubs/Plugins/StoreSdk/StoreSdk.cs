// Stand-in for the app store's billing SDK. This is this project's own code, not the SDK's:
// billing is not rebuilt, so every payment answers "not paid". Only a test's own call to
// AnswerPaidForTest can make it answer "paid".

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
    private static bool answerPaid = false;

    /// <summary>
    /// Asks the store to pay for goodsId; extra is passed on with the order (e.g. the player level).
    /// </summary>
    public static StoreResult Pay(string goodsId, string extra)
    {
        StoreResult result = new StoreResult();
        result.paid = answerPaid;
        result.message = answerPaid ? "Payment completed." : "Payment was not completed.";
        return result;
    }

    /// <summary>
    /// For tests only: makes the store answer paid (true) or unpaid (false) from now on.
    /// </summary>
    public static void AnswerPaidForTest(bool paid)
    {
        answerPaid = paid;
    }
}
