/// <summary>
/// The player's currency, an item in the common inventory.
/// </summary>
public class Money
{
    public const int CURRENCY_ITEM_ID = 9500;

    /// <summary>
    /// Writes the currency into the HUD's money text.
    /// </summary>
    public static void UpdateDisplay()
    {
        if (UiHUDCompactMenu.pInstance != null)
        {
            UiHUDCompactMenu.pInstance.FindItem("TxtMoney", true).SetText(CommonInventoryData.pInstance.GetQuantity(CURRENCY_ITEM_ID).ToString());
        }
    }
}
