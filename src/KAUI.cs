using System.Collections.Generic;
using UnityEngine;

public enum KAUIState
{
    INTERACTIVE,
    DISABLED,
}

/// <summary>
/// A UI: its widgets are the KAWidgets below it. The host delivers a click with OnClick.
/// </summary>
public class KAUI : MonoBehaviour
{
    private static List<KAUI> mExclusiveList = new List<KAUI>();
    private bool mVisible = true;

    /// <summary>
    /// The UI made exclusive last, which alone takes input; null when there is none.
    /// </summary>
    public static KAUI pExclusiveUI { get { return mExclusiveList.Count > 0 ? mExclusiveList[mExclusiveList.Count - 1] : null; } }

    public static void SetExclusive(KAUI inUI)
    {
        mExclusiveList.Remove(inUI);
        mExclusiveList.Add(inUI);
    }

    public static void RemoveExclusive(KAUI inUI)
    {
        mExclusiveList.Remove(inUI);
    }

    public void SetVisibility(bool inVisible) { mVisible = inVisible; }
    public bool GetVisibility() { return mVisible; }

    public KAWidget FindItem(string inName, bool inRecursive)
    {
        return KAWidget.FindWidget(transform, inName, inRecursive);
    }

    public virtual void OnClick(KAWidget inWidget)
    {
    }
}
