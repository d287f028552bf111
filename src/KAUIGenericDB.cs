/*
 * A dialog whose four buttons each map to a message name. OnClick picks the message by the clicked
 * widget's name and sends it with SendMessage to _MessageObject, then, with _DestroyOnClick, drops
 * the dialog from the exclusive list and destroys it.
 */
using UnityEngine;

/// <summary>
/// A dialog with a title, a text and the buttons YesBtn, NoBtn, OKBtn and CloseBtn. A click on a
/// button sends its message to _MessageObject.
/// </summary>
public class KAUIGenericDB : KAUI
{
    public GameObject _MessageObject = null;
    public string _YesMessage = string.Empty;
    public string _NoMessage = string.Empty;
    public string _OKMessage = string.Empty;
    public string _CloseMessage = string.Empty;
    public bool _DestroyOnClick = false;

    public void SetText(string inText, bool inResetScrollbar)
    {
        // FindItem returns null when the widget is missing, so these setters need the children
        // created by GameUtilities.CreateKAUIGenericDB.
        FindItem("TxtDialog", true).SetText(inText);
    }

    public void SetTitle(string inTitle)
    {
        FindItem("TxtTitle", true).SetText(inTitle);
    }

    public void SetButtonVisibility(bool inYes, bool inNo, bool inOK, bool inClose)
    {
        FindItem("YesBtn", true).SetVisibility(inYes);
        FindItem("NoBtn", true).SetVisibility(inNo);
        FindItem("OKBtn", true).SetVisibility(inOK);
        FindItem("CloseBtn", true).SetVisibility(inClose);
    }

    public override void OnClick(KAWidget inWidget)
    {
        string message = null;
        // A widget with any other name leaves message null, so nothing is sent. The dialog is
        // still destroyed when _DestroyOnClick is set.
        switch (inWidget.name)
        {
            case "YesBtn": message = _YesMessage; break;
            case "NoBtn": message = _NoMessage; break;
            case "OKBtn": message = _OKMessage; break;
            case "CloseBtn": message = _CloseMessage; break;
        }
        // An empty message means a hidden button, and DisplayGenericDB hides buttons whose message
        // is empty.
        if (!string.IsNullOrEmpty(message) && _MessageObject != null)
        {
            _MessageObject.SendMessage(message);
        }
        if (_DestroyOnClick)
        {
            // Removed first so KAUI.pExclusiveUI stops returning this dialog.
            RemoveExclusive(this);
            Destroy(gameObject);
        }
    }
}
