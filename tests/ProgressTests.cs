/*
 * Checks that progress, stars, played flags and lives are saved as pair data on GameServer and
 * read back when TestMap.Reload reopens the map, and what happens when a stored save is bad or has
 * an older shape. Reload returns the same manager, so values are read back into the object the
 * test already holds.
 */
using System;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    /// <summary>
    /// Parses the XML string stored under the manager's pair key in slot 0, that is, what the
    /// server holds rather than what the manager has in memory.
    /// </summary>
    private static ElementMatchLevelManager.EMSaveData StoredSave(ElementMatchLevelManager inManager)
    {
        return UtUtilities.DeserializeFromXml<ElementMatchLevelManager.EMSaveData>(GameServer._PairData[0][inManager._PairDataKey]);
    }

    [Fact]
    public void ClearedLevelsAreSavedAndOutliveAReloadOfTheMap()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        Assert.Equal(1, StoredSave(manager)._LastUnlockedLevel);

        // Clearing 1, then 2, then 1 is expected to leave level 3 unlocked and level 1 as last
        // played, so the last clear sets the played level even when it is lower.
        manager.OnLevelCleared(1);
        manager.OnLevelCleared(2);
        manager.OnLevelCleared(1);
        Assert.Equal(1, StoredSave(manager)._LastPlayedLevel);
        Assert.Equal(3, StoredSave(manager)._LastUnlockedLevel);

        ElementMatchLevelManager reloaded = TestMap.Reload();
        // The manager survives the reload as the only one, and CoCommonLevel's ready list holds
        // its object first.
        Assert.Same(manager, reloaded);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<ElementMatchLevelManager>());
        Assert.Equal(3, reloaded.pLastUnlockedLevel);
        Assert.Equal(3, EMMapProgressionManager.pInstance.pLastUnlockedLevel);
        Assert.Same(UnityEngine.Object.FindObjectOfType<CoCommonLevel>()._CheckReadyStatusList[0], manager.gameObject);
    }

    [Fact]
    public void AStoredSaveThatDoesNotParseStartsANewOne()
    {
        TestMap.Reset();
        // A stored value that is not valid XML is replaced by a new save with level 1 unlocked,
        // and that save is written back.
        GameServer.SetPairValue(0, "ElementMatchLevel", "<not a save");
        ElementMatchLevelManager manager = TestMap.Reload();

        Assert.Equal(1, manager.pLastUnlockedLevel);
        Assert.Equal(1, StoredSave(manager)._LastUnlockedLevel);
    }

    [Fact]
    public void StarsKeepTheHighestCountPerLevelAndAreReadBackAtTheNextLoad()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        // Level 3 gets 2 and then 1, and the higher 2 is kept. Level 1 gets 4 and -1, neither is
        // stored, and it stays at 0.
        manager.SetStars(3, 2);
        manager.SetStars(3, 1);
        manager.SetStars(1, 4);
        manager.SetStars(1, -1);
        manager.SetPlayedState(2);

        Assert.Equal(2, manager.GetStars(3));
        Assert.Equal(0, manager.GetStars(1));
        // A level past the end gives 0 stars and a played state of 0, without an error.
        Assert.Equal(0, manager.GetStars(9));
        Assert.Equal(2, manager.GetTotalStars());
        Assert.Equal(1, manager.GetPlayedState(2));
        Assert.Equal(0, manager.GetPlayedState(1));
        Assert.Equal(0, manager.GetPlayedState(9));

        manager.SetStars(3, 3);
        TestMap.Reload();
        // The raised count of 3 is saved and still there after the reload, making the total 3.
        Assert.Equal(3, manager.GetStars(3));
        Assert.Equal(3, manager.GetTotalStars());
        Assert.Equal(1, manager.GetPlayedState(2));
    }

    [Fact]
    public void StoredStarsWithoutAPlayedListStillRecordPlayedLevels()
    {
        TestMap.Reset();
        // Stored star data with a total but no played list still loads its total, and
        // SetPlayedState is expected to work on it.
        GameServer.SetPairValue(0, "StarData", "<StarData><TotalStars>5</TotalStars><StarsList>32</StarsList></StarData>");
        ElementMatchLevelManager manager = TestMap.Reload();

        Assert.Equal(5, manager.GetTotalStars());
        Assert.Equal(0, manager.GetPlayedState(1));
        manager.SetPlayedState(2);
        Assert.Equal(1, manager.GetPlayedState(2));
    }

    [Fact]
    public void ANewPlayerGetsMaxLivesOnceAndAddLifeIsCapped()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        Assert.Equal(5, CommonInventoryData.pInstance.GetQuantity(manager._LifeItemID));
        // The default-lives key is stored as "true", so the five starting lives are not given
        // again.
        Assert.Equal("true", GameServer._PairData[0][manager._DefaultLifesPairDataKey]);

        for (int life = 0; life < 5; ++life)
        {
            manager.RemoveLife(null);
        }
        TestMap.Reload();
        // After spending all five lives, the reload finds the flag set and leaves the count at 0.
        Assert.Equal(0, manager.pPlayerLifeCount);

        manager.AddLife(2);
        manager.AddLife(9);
        // Adding 2 and then 9 is capped at 5, both in the count and in the inventory.
        Assert.Equal(5, manager.pPlayerLifeCount);
        Assert.Equal(5, CommonInventoryData.pInstance.GetQuantity(manager._LifeItemID));
        // The HUD text is expected to read the new count once a frame has run.
        PlayerLoop.RunFrame();
        Assert.Equal("5", manager._HUDMenu.FindItem("TxtLives", true).GetText());
    }

    [Fact]
    public void RemoveLifeSpendsTheDailyBonusFirstAndCallsOnClosedOnlyWhenNothingIsLeft()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        manager.pPairData.SetValueAndSave(manager._DialyBonusLifecountPairDataKey, "1");
        int closed = 0;

        manager.RemoveLife(delegate { ++closed; });
        // The daily bonus life of 1 is spent first, so the lives stay at 5 and the bonus drops to
        // 0.
        Assert.Equal(5, manager.pPlayerLifeCount);
        Assert.Equal(0, manager.pPairData.GetIntValue(manager._DialyBonusLifecountPairDataKey, -1));

        for (int life = 0; life < 5; ++life)
        {
            manager.RemoveLife(delegate { ++closed; });
        }
        Assert.Equal(0, manager.pPlayerLifeCount);
        Assert.Equal(0, closed);
        manager.RemoveLife(delegate { ++closed; });
        // The callback is never called while a life could be taken. It is called only on the sixth
        // call, when none is left.
        Assert.Equal(1, closed);
    }

    [Fact]
    public void LivesComeBackInWholeStepsOfTheStoredTimer()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        for (int life = 0; life < 4; ++life)
        {
            manager.RemoveLife(null);
        }
        // One life is left, and the life timer is moved 65 seconds into the past before the
        // reload.
        manager.pPairData.SetValueAndSave(manager._LifeTimerPairDataKey, ServerTime.pCurrentTime.AddSeconds(-65).ToString());

        TestMap.Reload();
        // The reload is expected to give back two lives, 1 plus 2 making 3.
        Assert.Equal(3, manager.pPlayerLifeCount);
        Assert.Equal(3, CommonInventoryData.pInstance.GetQuantity(manager._LifeItemID));
    }

    [Fact]
    public void ComingBackWithinOnePeriodAfterMinimizingCostsOneLifeOnce()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        manager.GameMinimized(true);

        TestMap.Reload();
        // Minimizing and then reloading costs one life, and a second reload does not cost another.
        Assert.Equal(4, manager.pPlayerLifeCount);
        TestMap.Reload();
        Assert.Equal(4, manager.pPlayerLifeCount);
    }
}
