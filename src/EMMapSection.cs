/// <summary>
/// One section of the map: _LevelCount levels from the zero-based _StartLevelIndex, open with
/// _StarsToUnlock stars.
/// </summary>
public class EMMapSection
{
    public int _ID;
    public int _LevelCount;
    public int _StarsToUnlock;
    public int _StartLevelIndex;

    public bool IsLevelInThisSection(int inLevelIndex)
    {
        return inLevelIndex >= _StartLevelIndex && inLevelIndex < _StartLevelIndex + _LevelCount;
    }
}
