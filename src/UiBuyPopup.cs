/// <summary>
/// The popup that sells a booster through the app store. A paid purchase puts the item into the
/// common inventory and calls _OnPurchaseSuccessful.
/// </summary>
public class UiBuyPopup : KAUI
{
    public delegate void PurchaseSuccessful();

    public KAWidget mTxtQuantity = null;
    public PurchaseSuccessful _OnPurchaseSuccessful = null;

    private Booster mBooster = null;

    /// <summary>
    /// Shows the popup for inBooster.
    /// </summary>
    public void BuyBooster(Booster inBooster)
    {
        mBooster = inBooster;
        SetVisibility(true);
    }

    public void SetPurchaseItemDetails(string inTitle, string inText, string inSpriteName)
    {
        FindItem("TxtTitle", true).SetText(inTitle);
        FindItem("TxtDescription", true).SetText(inText);
        FindItem("IcoItem", true).SetSprite(inSpriteName);
    }

    public override void OnClick(KAWidget inWidget)
    {
        if (inWidget.name == "BtnBuy" && AppStore.Purchase(mBooster._ItemID))
        {
            CommonInventoryData.pInstance.AddItem(mBooster._ItemID, true, null, null, 1);
            SetVisibility(false);
            if (_OnPurchaseSuccessful != null)
            {
                _OnPurchaseSuccessful();
            }
        }
    }
}
