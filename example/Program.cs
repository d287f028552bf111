/*
 * Builds the map and waits up to 100 frames for the manager to be ready, returning 1 if it never
 * is. It then prints the level count, the sections read from the unlock XML named by the manager,
 * the progression, lives, stars and every BoxCollider's z position. Next it records the level
 * index for the map, asks the manager to load that level, and tells a locked level by the buy
 * popup having become visible. Otherwise it waits for the OnLevelLoaded event and prints the goal
 * text. It returns 0 on success or a locked level, and 1 when the map or the level never gets
 * ready.
 */
using System;
using UnityEngine;

/// <summary>
/// Starts the map, prints what it holds, then loads the level given on the command line (1 when
/// none) and prints its goal text.
/// </summary>
public static class Program
{
    public static int Main(string[] inArgs)
    {
        // int.Parse throws a FormatException on an argument that is not a number.
        int levelIndex = inArgs.Length > 0 ? int.Parse(inArgs[0]) : 1;
        ElementMatchLevelManager manager = MapScene.Build();
        if (!MapScene.RunFrames(delegate { return manager.pIsReady; }))
        {
            Console.WriteLine("The map did not get ready.");
            return 1;
        }
        Console.WriteLine("Levels: " + manager.pTotalLevelsCount);
        // The file name comes from the manager and is read from the program's folder.
        string unlockData = System.IO.File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + manager._MapUnlockDataXML);
        foreach (ElementMatchLevelUnlockInfo section in UtUtilities.DeserializeFromXml<ElementMatchLevelUnlockData>(unlockData)._ElementMatchLevelUnlockInfo)
        {
            // StartLevelIndex is zero-based, so one is added to print it. StartLevelIndex 0 with
            // LevelCount 6 prints "levels 1 to 6".
            Console.WriteLine("Section " + section.ID + ": levels " + (section.StartLevelIndex + 1) + " to " + (section.StartLevelIndex + section.LevelCount) + ", needs " + section.StarsToUnlock + " stars");
        }
        Console.WriteLine("Last unlocked level: " + EMMapProgressionManager.pInstance.pLastUnlockedLevel);
        Console.WriteLine("Lives: " + manager.pPlayerLifeCount);
        Console.WriteLine("Stars: " + manager.GetTotalStars());
        foreach (BoxCollider island in UnityEngine.Object.FindObjectsOfType<BoxCollider>())
        {
            Console.WriteLine("Island " + island.name + " at z = " + island.transform.position.z);
        }

        ElementMatchLevelProperties level = null;
        // The handler is attached before LoadLevel so the event cannot fire before anyone listens.
        manager.OnLevelLoaded += delegate(ElementMatchLevelProperties inLevel) { level = inLevel; };
        // EMMapProgressionManager.LevelReady reads this same static when it starts the next level.
        EMLevelMarker.pLevelIndex = levelIndex;
        manager.LoadLevel(levelIndex);
        // A visible buy popup right after the call means the level was refused.
        if (manager._UiBuyPopup.GetVisibility())
        {
            Console.WriteLine("Level " + levelIndex + " is locked: " + manager._UiBuyPopup.FindItem("TxtDescription", true).GetText());
            return 0;
        }
        if (!MapScene.RunFrames(delegate { return level != null; }))
        {
            Console.WriteLine("Level " + levelIndex + " did not load.");
            return 1;
        }
        // A level file sets only one of _Time and _Moves, chosen by the timer type.
        int movesOrTime = level._TimerType == EditorTimerType.TIMER_TIME ? level._Time : level._Moves;
        Console.WriteLine("Level " + levelIndex + " goal: " + manager.GetGoalText(level._GoalType, level._GoalValue, movesOrTime, level._GoalText, level._TimerType));
        return 0;
    }
}
