// Stand-in for the app store's billing, which can't be reached here: every purchase answers unpaid.
// Only a test's own call to AnswerPaidForTest makes it answer paid.
using UnityEngine;

public class AppStore
{
    private static bool mAnswersPaid = false;

    public static void AnswerPaidForTest(bool inPaid)
    {
        mAnswersPaid = inPaid;
    }

    public static bool Purchase(int inItemID)
    {
        Debug.Log("App store purchase of item " + inItemID + ": " + (mAnswersPaid ? "paid" : "unpaid"));
        return mAnswersPaid;
    }
}
