using System.Collections.Generic;

public delegate void PairDataEventHandler(PairData inData, object inUserData);

/// <summary>
/// The player's key and value pairs kept on the game's server under a pair-data ID.
/// </summary>
public class PairData
{
    private int mPairDataID;
    private Dictionary<string, string> mPairs;

    /// <summary>
    /// Fetches the pairs from the server and hands them to inHandler. The server keeps no cache to
    /// skip, so every load fetches.
    /// </summary>
    public static void Load(int inPairDataID, PairDataEventHandler inHandler, object inUserData, bool inForceLoad)
    {
        PairData data = new PairData();
        data.mPairDataID = inPairDataID;
        data.mPairs = GameServer.GetPairData(inPairDataID);
        inHandler(data, inUserData);
    }

    public bool KeyExists(string inKey)
    {
        return mPairs.ContainsKey(inKey);
    }

    /// <summary>
    /// Null when the key does not exist.
    /// </summary>
    public string GetValue(string inKey)
    {
        string value;
        return mPairs.TryGetValue(inKey, out value) ? value : null;
    }

    public string GetStringValue(string inKey, string inDefault)
    {
        return KeyExists(inKey) ? mPairs[inKey] : inDefault;
    }

    public int GetIntValue(string inKey, int inDefault)
    {
        int value;
        return int.TryParse(GetValue(inKey), out value) ? value : inDefault;
    }

    public bool GetBoolValue(string inKey, bool inDefault)
    {
        bool value;
        return bool.TryParse(GetValue(inKey), out value) ? value : inDefault;
    }

    public void SetValueAndSave(string inKey, string inValue)
    {
        mPairs[inKey] = inValue;
        GameServer.SetPairValue(mPairDataID, inKey, inValue);
    }
}
