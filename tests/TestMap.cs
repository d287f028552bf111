using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The code keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a fresh map: no scene objects, an empty game server, a new player.
/// </summary>
public static class TestMap
{
    public static void Reset()
    {
        foreach (GameObject gameObject in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            UnityEngine.Object.Destroy(gameObject);
        }
        PlayerLoop.RunFrame();
        GameServer._PairData.Clear();
        GameServer._Items.Clear();
        // The inventory loads itself from the server once; a new player needs it loaded again.
        typeof(CommonInventoryData).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        PlayerPrefs.SetString(ElementMatchLevelManager.GANE_MINIMIZED, string.Empty);
        AppStore.AnswerPaidForTest(false);
        ProductConfig.pFacebookApp = false;
        AdManager.pIsReady = true;
        EMLevelMarker.pLevelIndex = 1;
    }

    /// <summary>
    /// A new player's map, run until the manager is ready.
    /// </summary>
    public static ElementMatchLevelManager Start()
    {
        Reset();
        return Reload();
    }

    /// <summary>
    /// Loads the map scene again and runs it until the persistent manager is ready.
    /// </summary>
    public static ElementMatchLevelManager Reload()
    {
        MapScene.Build();
        PlayerLoop.RunFrame();
        Assert.True(MapScene.RunFrames(delegate { return ElementMatchLevelManager.pInstance != null && ElementMatchLevelManager.pInstance.pIsReady; }));
        return ElementMatchLevelManager.pInstance;
    }

    /// <summary>
    /// What inAction writes to the log.
    /// </summary>
    public static string Log(Action inAction)
    {
        TextWriter output = Console.Out, error = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Console.SetError(log);
        try
        {
            inAction();
        }
        finally
        {
            Console.SetOut(output);
            Console.SetError(error);
        }
        return log.ToString();
    }
}
