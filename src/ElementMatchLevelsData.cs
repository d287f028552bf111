using System;

/// <summary>
/// The level list (RS_DATA/ElementMatchLevelsElM.xml): themes of island bundles, each bundle holding
/// LevelCount levels.
/// </summary>
[Serializable]
public class ElementMatchLevelsData
{
    public ThemeData[] _Themes;
}

[Serializable]
public class ThemeData
{
    public LevelBundle[] _LevelBundles;
}

[Serializable]
public class LevelBundle
{
    public string BundlePath;
    public int LevelCount;
}
