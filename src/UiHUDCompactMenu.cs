/// <summary>
/// The map's HUD: lives, the life timer, money and a message dialog.
/// </summary>
public class UiHUDCompactMenu : KAUI
{
    private static UiHUDCompactMenu mInstance = null;
    private KAUIGenericDB mGenericDB = null;

    public static UiHUDCompactMenu pInstance { get { return mInstance; } }

    void Awake()
    {
        mInstance = this;
    }

    public void SetPlayerLife(int inCount)
    {
        FindItem("TxtLives", true).SetText(inCount.ToString());
    }

    public void EnableLifeTimer()
    {
        FindItem("TxtLifeTimer", true).SetVisibility(true);
    }

    /// <summary>
    /// A message dialog; its OK button closes it.
    /// </summary>
    public void ShowDB(string inText)
    {
        mGenericDB = GameUtilities.DisplayGenericDB("PfKAUIGenericDB", inText, string.Empty, gameObject,
            string.Empty, string.Empty, "OnDBClosed", string.Empty, false);
    }

    void OnDBClosed()
    {
        RemoveExclusive(mGenericDB);
        Destroy(mGenericDB.gameObject);
    }
}
