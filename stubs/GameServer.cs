// Stand-in for the game's server, which can't be reached here: it keeps the pair data of each
// pair-data ID and the player's items in memory, for PairData and CommonInventoryData.
using System.Collections.Generic;

public class GameServer
{
    public static Dictionary<int, Dictionary<string, string>> _PairData = new Dictionary<int, Dictionary<string, string>>();
    public static Dictionary<int, int> _Items = new Dictionary<int, int>();

    public static Dictionary<string, string> GetPairData(int inPairDataID)
    {
        Dictionary<string, string> pairs;
        if (!_PairData.TryGetValue(inPairDataID, out pairs))
        {
            pairs = new Dictionary<string, string>();
        }
        return new Dictionary<string, string>(pairs);
    }

    public static void SetPairValue(int inPairDataID, string inKey, string inValue)
    {
        if (!_PairData.ContainsKey(inPairDataID))
        {
            _PairData[inPairDataID] = new Dictionary<string, string>();
        }
        _PairData[inPairDataID][inKey] = inValue;
    }

    public static Dictionary<int, int> GetItems()
    {
        return new Dictionary<int, int>(_Items);
    }

    public static void SetItems(Dictionary<int, int> inItems)
    {
        _Items = new Dictionary<int, int>(inItems);
    }
}
