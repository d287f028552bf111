using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scrolling list of companions. Its items are copies of _Template laid out by its UIGrid.
/// </summary>
public class UiCompanionSelectionMenu : MonoBehaviour
{
    public KAUI _ParentUi = null;
    public KAWidget _Template = null;

    private List<KAWidget> mItems = new List<KAWidget>();

    public UIGrid pMenuGrid { get { return GetComponent<UIGrid>(); } }

    public void ClearItems()
    {
        foreach (KAWidget item in mItems)
        {
            Destroy(item.gameObject);
        }
        mItems.Clear();
    }

    public List<KAWidget> GetItems()
    {
        return mItems;
    }

    public KAWidget GetItemAt(int inIndex)
    {
        return mItems[inIndex];
    }

    public KAWidget DuplicateWidget(KAWidget inWidget)
    {
        return (KAWidget)Instantiate(inWidget);
    }

    /// <summary>
    /// The grid puts each item one cell to the right of the one before.
    /// </summary>
    public void AddWidget(KAWidget inWidget)
    {
        inWidget.transform.parent = transform;
        inWidget.transform.localPosition = new Vector3(mItems.Count * pMenuGrid.cellWidth, 0, 0);
        mItems.Add(inWidget);
    }
}
