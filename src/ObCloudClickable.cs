using UnityEngine;

/// <summary>
/// A cloud over a locked section. A click sends OnClick with the cloud to _MessageObject.
/// </summary>
public class ObCloudClickable : MonoBehaviour
{
    public GameObject _MessageObject;
    public TextMesh _StarsText;

    public void OnClick()
    {
        _MessageObject.SendMessage("OnClick", gameObject);
    }
}
