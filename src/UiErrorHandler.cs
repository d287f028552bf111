/*
 * Logs the error type and code, then builds the error screen on a new GameObject named
 * PfUiErrorHandler that carries a TxtErrorMessage widget, the name SetText later looks up to show
 * the message.
 */
using UnityEngine;

/// <summary>
/// The error screen.
/// </summary>
public class UiErrorHandler : KAUI
{
    public enum ErrorMessageType
    {
        NETWORK_ERROR,
    }

    public static UiErrorHandler ShowErrorUI(ErrorMessageType inType, int inErrorCode)
    {
        Debug.LogError("Error UI: " + inType + " " + inErrorCode);
        GameObject errorUi = new GameObject("PfUiErrorHandler");
        GameUtilities.AddWidget(errorUi, "TxtErrorMessage");
        return errorUi.AddComponent<UiErrorHandler>();
    }

    public void SetText(string inText)
    {
        FindItem("TxtErrorMessage", true).SetText(inText);
    }
}
