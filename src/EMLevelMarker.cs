using UnityEngine;

/// <summary>
/// A level on the map. pLevelIndex is the one-based level chosen on the map.
/// </summary>
public class EMLevelMarker : MonoBehaviour
{
    private static int mLevelIndex = 0;

    public static int pLevelIndex { get { return mLevelIndex; } set { mLevelIndex = value; } }
}
