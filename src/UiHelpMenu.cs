/// <summary>
/// The help menu of the map.
/// </summary>
public class UiHelpMenu : KAUI
{
}
