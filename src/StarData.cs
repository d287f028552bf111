using System;

/// <summary>
/// Serialized to XML and stored in pair data. StarsList and PlayedList hold one digit per level,
/// level 1 first.
/// </summary>
[Serializable]
public class StarData
{
    public int TotalStars;
    public string StarsList;
    public string PlayedList;
}
