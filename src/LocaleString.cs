using System;

/// <summary>
/// A text shown to the player. No string table exists, so the localized string is the text itself.
/// </summary>
[Serializable]
public class LocaleString
{
    public string _Text;

    public LocaleString(string inText)
    {
        _Text = inText;
    }

    public string GetLocalizedString()
    {
        return _Text;
    }
}
