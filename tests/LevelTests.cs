/*
 * Checks level loading through the manager: reading the level file, raising OnLevelLoaded,
 * switching to the game scene, replay and next level, goal texts, grouping of goal numbers, and
 * missing or empty level files. Loading takes several frames, so the tests pump them with
 * MapScene.RunFrames until a condition holds or a frame limit runs out.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Subscribes, starts the load and runs frames until the handler has seen a level. It then
    /// unsubscribes so later loads in the same test do not write into this variable. If the frames
    /// run out first, the result stays null.
    /// </summary>
    private static ElementMatchLevelProperties Load(ElementMatchLevelManager inManager, int inLevelIndex)
    {
        ElementMatchLevelProperties loaded = null;
        ElementMatchLevelManager.LevelLoaded handler = delegate(ElementMatchLevelProperties inLevel) { loaded = inLevel; };
        inManager.OnLevelLoaded += handler;
        inManager.LoadLevel(inLevelIndex);
        MapScene.RunFrames(delegate { return loaded != null; });
        inManager.OnLevelLoaded -= handler;
        return loaded;
    }

    [Fact]
    public void LoadLevelReadsItsFileRaisesOnLevelLoadedAndLoadsTheGameScene()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        // Clearing level 2 makes levels up to 3 loadable for the loads below.
        manager.OnLevelCleared(2);

        ElementMatchLevelProperties level = Load(manager, 2);
        Assert.Same(manager.pCurrentLevelProperty, level);
        Assert.Equal(2, level._Index);
        Assert.Equal(25, level._Moves);
        Assert.Equal(0, level._Time);
        Assert.Equal(6, level._ItemGoals[0].DropDelay);
        Assert.Equal(manager._GameScene, RsResourceManager.pCurrentLevel);
        Assert.Equal(2, manager.pCurrentLevel);
        Assert.Equal(2, manager.pLastplayedLevel);
        // The fly flag is expected to be false after level 2 and true after level 3.
        Assert.False(manager.pIsDragonNeedToFly);

        Load(manager, 3);
        Assert.True(manager.pIsDragonNeedToFly);
        Load(manager, 1);
        // Loading level 1 after level 3 is expected to leave the last played level at 3.
        Assert.Equal(3, manager.pLastplayedLevel);
    }

    [Fact]
    public void ATimedLevelGetsItsTimeAndNoMoves()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        // Owning one of the second map booster opens the locked section, so level 5 loads instead
        // of showing the buy popup.
        CommonInventoryData.pInstance.AddItem(manager._MapBooster[1]._ItemID, 1);

        ElementMatchLevelProperties level = Load(manager, 5);
        Assert.Equal(90, level._Time);
        Assert.Equal(0, level._Moves);
        Assert.Equal(15, level._ItemGoals[0].DropDelay);
    }

    [Fact]
    public void ReplayLoadsTheCurrentLevelAgainAndPlayNextStartsTheNextLevelOnTheMap()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        Load(manager, 1);
        ElementMatchLevelProperties replayed = null;
        manager.OnLevelLoaded += delegate(ElementMatchLevelProperties inLevel) { replayed = inLevel; };
        manager.ReplayLastLevel();
        // RunFrames returns whether the condition held, so the assertion fails if the replay never
        // raises the event.
        Assert.True(MapScene.RunFrames(delegate { return replayed != null; }));
        Assert.Equal(1, replayed._Index);

        manager.PlayNextLevel();
        // PlayNextLevel is followed by a reload of the map before the next level's load is
        // awaited.
        TestMap.Reload();
        Assert.True(MapScene.RunFrames(delegate { return replayed._Index == 2; }));
        Assert.Equal(manager._GameScene, RsResourceManager.pCurrentLevel);
    }

    [Fact]
    public void GoalTextsFollowTheGoalAndTimerKinds()
    {
        ElementMatchLevelManager manager = TestMap.Start();

        Assert.Equal("Reach 1,500 points in 20 moves!", manager.GetGoalText(EditorGoalType.POINTS, 1500, 20, string.Empty, EditorTimerType.TIMER_MOVES));
        Assert.Equal("Reach 12,000 points in 60 seconds!", manager.GetGoalText(EditorGoalType.POINTS, 12000, 60, string.Empty, EditorTimerType.TIMER_TIME));
        // The word "item" stays singular for every count.
        Assert.Equal("Deliver 5 item in 25 moves!", manager.GetGoalText(EditorGoalType.DELIVER_ALL_ITEMS, 5, 25, string.Empty, EditorTimerType.TIMER_MOVES));
        Assert.Equal("Deliver 4 item in 90 seconds!", manager.GetGoalText(EditorGoalType.DELIVER_ALL_ITEMS, 4, 90, string.Empty, EditorTimerType.TIMER_TIME));
        // The recipe text passed in is used as given in the first case. "Brew it soon!" is
        // replaced by the default recipe sentence.
        Assert.Equal("Brew it in 30 moves!", manager.GetGoalText(EditorGoalType.RECIPE, 0, 30, "Brew it in 30 moves!", EditorTimerType.TIMER_MOVES));
        Assert.Equal("Complete the recipe in 30 moves!", manager.GetGoalText(EditorGoalType.RECIPE, 0, 30, "Brew it soon!", EditorTimerType.TIMER_MOVES));
    }

    [Fact]
    public void GoalValuesOfFourToSevenDigitsAreGrouped()
    {
        ElementMatchLevelManager manager = TestMap.Start();

        Assert.Equal("999", manager.goalValueToString(999));
        Assert.Equal("1,234", manager.goalValueToString(1234));
        Assert.Equal("12,345", manager.goalValueToString(12345));
        // A comma goes before the last three digits and then after every two digits to the left,
        // as in 123456 giving "1,23,456". This happens only for four to seven digits, and 12345678
        // comes back with no commas.
        Assert.Equal("1,23,456", manager.goalValueToString(123456));
        Assert.Equal("12,34,567", manager.goalValueToString(1234567));
        Assert.Equal("12345678", manager.goalValueToString(12345678));
    }

    [Fact]
    public void AMissingLevelFileLoadsNoSceneAndAnEmptyOneShowsTheServerError()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        // "[[index]]" in the path becomes the level number, padded to two digits: level 1 reads
        // "RS_DATA/EmptyLevel01.xml" further down.
        manager._LevelXML = "RS_DATA/Missing[[index]].xml";
        // The condition is never true, so exactly the limit of 3 frames runs while the log is
        // captured.
        string log = TestMap.Log(delegate { manager.LoadLevel(1); MapScene.RunFrames(delegate { return false; }, 3); });
        Assert.Contains("Failed to download Level xml", log);
        Assert.Equal(MapScene.MAP_LEVEL, RsResourceManager.pCurrentLevel);

        // The empty file is written under the base directory, which is where the level path is
        // expected to resolve. The finally block deletes it so later tests do not find it.
        string emptyFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RS_DATA/EmptyLevel01.xml");
        File.WriteAllText(emptyFile, string.Empty);
        try
        {
            manager._LevelXML = "RS_DATA/EmptyLevel[[index]].xml";
            manager.LoadLevel(1);
            Assert.True(MapScene.RunFrames(delegate { return UnityEngine.Object.FindObjectOfType<UiErrorHandler>() != null; }));
            Assert.Equal(manager._ServerErrorText._Text, UnityEngine.Object.FindObjectOfType<UiErrorHandler>().FindItem("TxtErrorMessage", true).GetText());
            Assert.Equal(MapScene.MAP_LEVEL, RsResourceManager.pCurrentLevel);
        }
        finally
        {
            File.Delete(emptyFile);
        }
    }
}
