/// <summary>
/// The prefab of RS_DATA/PfUiUnlockedIslandInfo.unity3d: shows the island reached at the level
/// chosen on the map.
/// </summary>
public class UiUnlockedIslandInfo : KAUI
{
    public IslandCompanion mCurrentIslandInfo = null;

    void Awake()
    {
        foreach (IslandCompanion island in ElementMatchLevelManager.pInstance._IslandCompanions)
        {
            if (island._UnlockLevelID == EMLevelMarker.pLevelIndex)
            {
                mCurrentIslandInfo = island;
                break;
            }
        }
    }

    /// <summary>
    /// Shows the island and saves its flag, so it is shown once.
    /// </summary>
    public void ShowIslandUnlockInfo()
    {
        SetVisibility(true);
        ElementMatchLevelManager.pInstance.pPairData.SetValueAndSave(mCurrentIslandInfo._Name, "true");
    }
}
