using System;

/// <summary>
/// A dragon offered in the companion menu, with its boosters. Set in the inspector.
/// </summary>
[Serializable]
public class DragonCompanion
{
    public string _Name;
    public int _UnlockLevelID;
    public string _CompanionSpriteName;
    public string _BackgroundSpriteName;
    public Booster[] _Boosters;
}

/// <summary>
/// An island reached at _UnlockLevelID. Set in the inspector.
/// </summary>
[Serializable]
public class IslandCompanion
{
    public string _Name;
    public int _UnlockLevelID;
}
