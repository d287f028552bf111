/// <summary>
/// The sprites of a booster's count slot, kept as the slot's user data.
/// </summary>
public class UiBoosterCountSpriteData
{
    public string _BackgroundSpriteName;
    public string _CountSpriteName;
    public string _AddSpriteName;

    public UiBoosterCountSpriteData(string inBackgroundSpriteName, string inCountSpriteName, string inAddSpriteName)
    {
        _BackgroundSpriteName = inBackgroundSpriteName;
        _CountSpriteName = inCountSpriteName;
        _AddSpriteName = inAddSpriteName;
    }
}
