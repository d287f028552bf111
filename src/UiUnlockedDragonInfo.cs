/// <summary>
/// The prefab of RS_DATA/PfUiUnlockedDragonInfo.unity3d: shows the dragon unlocked at the level
/// chosen on the map.
/// </summary>
public class UiUnlockedDragonInfo : KAUI
{
    public DragonCompanion mCurrentDragonInfo = null;

    void Awake()
    {
        foreach (DragonCompanion dragon in ElementMatchLevelManager.pInstance._DragonCompanions)
        {
            if (dragon._UnlockLevelID == EMLevelMarker.pLevelIndex)
            {
                mCurrentDragonInfo = dragon;
                break;
            }
        }
    }

    /// <summary>
    /// Shows the dragon and saves its flag, so it is shown once.
    /// </summary>
    public void ShowDragonUnlockInfo()
    {
        SetVisibility(true);
        ElementMatchLevelManager.pInstance.pPairData.SetValueAndSave(mCurrentDragonInfo._Name, "true");
    }
}
