using System;

/// <summary>
/// A booster item, available from level _LevelID. Set in the inspector.
/// </summary>
[Serializable]
public class Booster
{
    public int _ItemID;
    public int _LevelID;
    public EMBoosterType _Type;
    public string _BoosterSpriteName;
    public string _BoosterAddSpriteName;
    public LocaleString _BoosterDescriptionText;
}

[Serializable]
public class CommonBooster : Booster
{
}

public enum EMBoosterType
{
    NO_BOOSTER,
    POWER_UP,
}
