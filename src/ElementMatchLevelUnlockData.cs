using System;

/// <summary>
/// The map's sections (RS_DATA/ElMLevelUnlockData.xml). StartLevelIndex is zero-based.
/// </summary>
[Serializable]
public class ElementMatchLevelUnlockData
{
    public ElementMatchLevelUnlockInfo[] _ElementMatchLevelUnlockInfo;
}

[Serializable]
public class ElementMatchLevelUnlockInfo
{
    public int ID;
    public int LevelCount;
    public int StarsToUnlock;
    public int StartLevelIndex;
}
