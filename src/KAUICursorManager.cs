/// <summary>
/// Keeps the name of the cursor shown.
/// </summary>
public class KAUICursorManager
{
    private static string mCursorName = string.Empty;

    public static string pCursorName { get { return mCursorName; } }

    public static void SetDefaultCursor(string inCursorName, bool inShowHardwareCursor)
    {
        mCursorName = inCursorName;
    }
}
