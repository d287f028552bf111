/*
 * Keeps the player's item quantities in a dictionary keyed by item ID. The dictionary is fetched
 * from GameServer on the first use of pInstance and written back whole by Save. Adds and removes
 * change only the memory copy unless saving is asked for.
 */
using System.Collections.Generic;

public delegate void InventorySaveEventHandler(bool inSuccess, object inUserData);

/// <summary>
/// The player's items, loaded from the game's server on first use and saved back with Save.
/// </summary>
public class CommonInventoryData
{
    private static CommonInventoryData mInstance = null;
    private Dictionary<int, int> mItems = null;

    public static CommonInventoryData pInstance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new CommonInventoryData();
                // Loaded lazily. Any static use of pInstance, pIsReady included, triggers the
                // server fetch.
                mInstance.mItems = GameServer.GetItems();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// This is false only when GameServer.GetItems returned null.
    /// </summary>
    public static bool pIsReady { get { return pInstance.mItems != null; } }

    public int GetQuantity(int inItemID)
    {
        int quantity;
        // A missing ID counts as zero.
        return mItems.TryGetValue(inItemID, out quantity) ? quantity : 0;
    }

    /// <summary>
    /// Null when the player owns none.
    /// </summary>
    public UserItemData FindItem(int inItemID)
    {
        // Each call returns a new UserItemData that does not follow later changes.
        if (GetQuantity(inItemID) <= 0)
        {
            return null;
        }
        UserItemData item = new UserItemData();
        item.ItemID = inItemID;
        item.Quantity = GetQuantity(inItemID);
        return item;
    }

    public void AddItem(int inItemID, int inQuantity)
    {
        // A new ID starts from 0, so adding 3 stores 3. A negative inQuantity lowers the count.
        mItems[inItemID] = GetQuantity(inItemID) + inQuantity;
    }

    public void AddItem(int inItemID, bool inSave, InventorySaveEventHandler inCallback, object inUserData, int inQuantity)
    {
        AddItem(inItemID, inQuantity);
        if (inSave)
        {
            Save();
        }
        if (inCallback != null)
        {
            // The callback always gets true, after any save.
            inCallback(true, inUserData);
        }
    }

    /// <summary>
    /// Removes one.
    /// </summary>
    public void RemoveItem(int inItemID, bool inSave)
    {
        // Only one item is removed, and only when the count is above zero, so this never goes
        // negative. Save still runs when nothing was removed.
        if (GetQuantity(inItemID) > 0)
        {
            mItems[inItemID] = GetQuantity(inItemID) - 1;
        }
        if (inSave)
        {
            Save();
        }
    }

    public void Save()
    {
        GameServer.SetItems(mItems);
    }
}
