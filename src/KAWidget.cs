using UnityEngine;

/// <summary>
/// A UI item. It keeps its text, sprite, visibility, user data and state so they can be read back.
/// </summary>
public class KAWidget : MonoBehaviour
{
    private string mText = string.Empty;
    private string mSprite = null;
    private string mOrgSprite = null;
    private bool mVisible = true;
    private object mUserData = null;
    private int mUserDataInt = 0;
    private KAUIState mState = KAUIState.INTERACTIVE;

    /// <summary>
    /// The widget's own sprite is its background.
    /// </summary>
    public KAWidget pBackground { get { return this; } }

    /// <summary>
    /// The sprite the widget had first.
    /// </summary>
    public string pOrgSprite { get { return mOrgSprite; } }

    /// <summary>
    /// The first widget of that name below inParent, searched depth first.
    /// </summary>
    public static KAWidget FindWidget(Transform inParent, string inName, bool inRecursive)
    {
        for (int index = 0; index < inParent.childCount; ++index)
        {
            Transform child = inParent.GetChild(index);
            KAWidget widget = child.GetComponent<KAWidget>();
            if (widget != null && child.gameObject.name == inName)
            {
                return widget;
            }
            widget = inRecursive ? FindWidget(child, inName, true) : null;
            if (widget != null)
            {
                return widget;
            }
        }
        return null;
    }

    public KAWidget FindChildItem(string inName)
    {
        return FindWidget(transform, inName, true);
    }

    public void SetText(string inText) { mText = inText; }
    public string GetText() { return mText; }

    public void SetSprite(string inSprite)
    {
        if (mOrgSprite == null)
        {
            mOrgSprite = inSprite;
        }
        mSprite = inSprite;
    }

    public string GetSprite() { return mSprite; }
    public void SetVisibility(bool inVisible) { mVisible = inVisible; }
    public bool GetVisibility() { return mVisible; }
    public void SetUserData(object inUserData) { mUserData = inUserData; }
    public object GetUserData() { return mUserData; }
    public void SetUserDataInt(int inUserData) { mUserDataInt = inUserData; }
    public int GetUserDataInt() { return mUserDataInt; }
    public void SetState(KAUIState inState) { mState = inState; }
    public KAUIState GetState() { return mState; }

    public void SetPosition(float inX, float inY)
    {
        transform.localPosition = new Vector3(inX, inY, transform.localPosition.z);
    }

    public Vector3 GetPosition()
    {
        return transform.localPosition;
    }
}
