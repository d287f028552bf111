using UnityEngine;

public class GameUtilities
{
    /// <summary>
    /// A widget named inName below inParent.
    /// </summary>
    public static KAWidget AddWidget(GameObject inParent, string inName)
    {
        GameObject item = new GameObject(inName);
        item.transform.parent = inParent.transform;
        return item.AddComponent<KAWidget>();
    }

    /// <summary>
    /// No prefab art exists, so the dialog is built here with its title, text and buttons.
    /// </summary>
    public static KAUIGenericDB CreateKAUIGenericDB(string inPrefabName, string inName)
    {
        GameObject dialog = new GameObject(inName);
        foreach (string item in new string[] { "TxtTitle", "TxtDialog", "YesBtn", "NoBtn", "OKBtn", "CloseBtn" })
        {
            AddWidget(dialog, item);
        }
        return dialog.AddComponent<KAUIGenericDB>();
    }

    /// <summary>
    /// An exclusive dialog showing the buttons that have a message.
    /// </summary>
    public static KAUIGenericDB DisplayGenericDB(string inPrefabName, string inText, string inTitle, GameObject inMessageObject,
        string inYesMessage, string inNoMessage, string inOKMessage, string inCloseMessage, bool inDestroyOnClick)
    {
        KAUIGenericDB dialog = CreateKAUIGenericDB(inPrefabName, inPrefabName);
        dialog.SetText(inText, false);
        dialog.SetTitle(inTitle);
        dialog._MessageObject = inMessageObject;
        dialog._YesMessage = inYesMessage;
        dialog._NoMessage = inNoMessage;
        dialog._OKMessage = inOKMessage;
        dialog._CloseMessage = inCloseMessage;
        dialog._DestroyOnClick = inDestroyOnClick;
        dialog.SetButtonVisibility(!string.IsNullOrEmpty(inYesMessage), !string.IsNullOrEmpty(inNoMessage),
            !string.IsNullOrEmpty(inOKMessage), !string.IsNullOrEmpty(inCloseMessage));
        KAUI.SetExclusive(dialog);
        return dialog;
    }
}
