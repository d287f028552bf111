/// <summary>
/// An item the player owns.
/// </summary>
public class UserItemData
{
    public int ItemID;
    public int Quantity;
}
