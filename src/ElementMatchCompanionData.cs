using System;
using System.Collections.Generic;

/// <summary>
/// The companions offered on each level (RS_DATA/ElmCompanionData.xml).
/// </summary>
[Serializable]
public class ElementMatchCompanionData
{
    public List<ElementMatchCompanionInfo> _CompanionInfo;
}

[Serializable]
public class ElementMatchCompanionInfo
{
    public int _LevelID;
    public CompanionType[] _AvailableCompanions;
}

/// <summary>
/// Each value is an index into ElementMatchLevelManager._DragonCompanions.
/// </summary>
public enum CompanionType
{
    FIRE = 0,
    WATER = 1,
    EARTH = 2,
    AIR = 3,
}
