using System;

/// <summary>
/// The dialog that asks the player to share an event. Set in the inspector.
/// </summary>
[Serializable]
public class KASocialPrompt
{
    public LocaleString _Title;
    public LocaleString _Message;
}

/// <summary>
/// What a share posts. Set in the inspector.
/// </summary>
[Serializable]
public class KASocialShare
{
    public string _Link;
    public LocaleString _LinkName;
    public LocaleString _LinkDescription;
    public string _Picture;
}
