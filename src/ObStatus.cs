using UnityEngine;

/// <summary>
/// An object whose readiness a level waits for.
/// </summary>
public class ObStatus : MonoBehaviour
{
    private bool mIsReady = false;

    public bool pIsReady { get { return mIsReady; } set { mIsReady = value; } }
}
