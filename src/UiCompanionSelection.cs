/// <summary>
/// The companion selection screen: the companion menu, its play button and the dragon count.
/// </summary>
public class UiCompanionSelection : KAUI
{
    public void SetPlayButtonState(KAUIState inState)
    {
        FindItem("BtnPlay", true).SetState(inState);
    }

    public void SetDragonText(int inCount)
    {
        FindItem("TxtDragonCount", true).SetText(inCount.ToString());
    }
}
