using UnityEngine;

/// <summary>
/// The map scene's progression: its clouds (cloud k covers section k + 1) and the last unlocked
/// level that the level manager hands over when the map is ready.
/// </summary>
public class EMMapProgressionManager : MonoBehaviour
{
    public GameObject[] _Clouds;

    private static EMMapProgressionManager mInstance = null;
    private int mLastUnlockedLevel = 0;

    public static EMMapProgressionManager pInstance { get { return mInstance; } }
    public int pLastUnlockedLevel { get { return mLastUnlockedLevel; } }

    void Awake()
    {
        mInstance = this;
    }

    /// <summary>
    /// With inStartNextLevel, starts the level that PlayNextLevel chose.
    /// </summary>
    public void LevelReady(int inLastUnlockedLevel, bool inStartNextLevel)
    {
        mLastUnlockedLevel = inLastUnlockedLevel;
        if (inStartNextLevel)
        {
            ElementMatchLevelManager.pInstance.LoadLevel(EMLevelMarker.pLevelIndex);
        }
    }
}
