/*
 * Checks the map's dialogs: the dragon and island unlock screens and the checks they clear, the
 * share prompts, the purchase-sync dialogs, the cheat buttons drawn in OnGUI, and the interstitial
 * ad when the map opens in the Facebook app. Closed dialogs are destroyed at the end of a frame,
 * so the tests run one before comparing them with null.
 */
using UnityEngine;
using Xunit;

public class MapDialogTests
{
    [Fact]
    public void ShowingTheUnlockInfoLoadsItsPrefabAndSetsTheFlagThatTheChecksRead()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        EMLevelMarker.pLevelIndex = 1;
        // At level 1, with this island's pair value set to "false", both checks start out true.
        manager.pPairData.SetValueAndSave("Fire Island", "false");
        Assert.True(manager.IsDragonUnlocked());
        Assert.True(manager.IsIslandReached());

        manager.ShowDragonUnlockInfo();
        // The cursor reads "Loading" while the prefabs load and is expected back to "Arrow" once
        // the island screen exists.
        Assert.Equal("Loading", KAUICursorManager.pCursorName);
        manager.ShowIslandUnlockInfo();
        Assert.True(MapScene.RunFrames(delegate { return Object.FindObjectOfType<UiUnlockedIslandInfo>() != null; }));
        Assert.Equal("Arrow", KAUICursorManager.pCursorName);
        Assert.Equal("Fire Dragon", Object.FindObjectOfType<UiUnlockedDragonInfo>().mCurrentDragonInfo._Name);
        Assert.True(Object.FindObjectOfType<UiUnlockedDragonInfo>().GetVisibility());
        // Showing the screens is expected to turn both checks false.
        Assert.False(manager.IsDragonUnlocked());
        Assert.False(manager.IsIslandReached());

        EMLevelMarker.pLevelIndex = 4;
        // At level 4 only the dragon check is false.
        Assert.False(manager.IsDragonUnlocked());
        Assert.True(manager.IsIslandReached());
    }

    [Fact]
    public void ASharePromptPostsTheShareDataOnYesAndClosesOnNo()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        manager.showFBDragonUnlockEventSharePrompt("Fire Dragon");
        KAUIGenericDB dialog = (KAUIGenericDB)KAUI.pExclusiveUI;
        Assert.Equal("New dragon!", dialog.FindItem("TxtTitle", true).GetText());
        Assert.Equal("You unlocked Fire Dragon! Share it?", dialog.FindItem("TxtDialog", true).GetText());
        // A share prompt offers Yes and No, with OK hidden.
        Assert.False(dialog.FindItem("OKBtn", true).GetVisibility());

        string log = TestMap.Log(delegate { dialog.OnClick(dialog.FindItem("YesBtn", true)); });
        Assert.Contains("Facebook post:  | https://www.example.com/dragons | Dragons |  | I unlocked Fire Dragon! | dragon.png", log);
        PlayerLoop.RunFrame();
        Assert.True(dialog == null);

        manager.showFBIslandUnlockEventSharePrompt("Water Island");
        dialog = (KAUIGenericDB)KAUI.pExclusiveUI;
        Assert.Equal("You reached Water Island! Share it?", dialog.FindItem("TxtDialog", true).GetText());
        // Choosing No closes the prompt and logs no post.
        log = TestMap.Log(delegate { dialog.OnClick(dialog.FindItem("NoBtn", true)); PlayerLoop.RunFrame(); });
        Assert.DoesNotContain("Facebook post", log);
        Assert.True(dialog == null);
    }

    [Fact]
    public void APurchaseSyncDialogHasOnlyOkWhichClosesItAndASecondReplacesTheFirst()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        manager.OnSyncPendingFailed();
        KAUIGenericDB failed = (KAUIGenericDB)KAUI.pExclusiveUI;
        Assert.Equal(manager._IAPSynchFailedText._Text, failed.FindItem("TxtDialog", true).GetText());

        // Opening a second sync dialog replaces the first, which is gone after the frame.
        manager.OnSyncPendingSuccess();
        KAUIGenericDB success = (KAUIGenericDB)KAUI.pExclusiveUI;
        PlayerLoop.RunFrame();
        Assert.True(failed == null);
        Assert.Equal(manager._IAPSynchSuccessText._Text, success.FindItem("TxtDialog", true).GetText());
        // A sync dialog shows only OK.
        Assert.False(success.FindItem("YesBtn", true).GetVisibility());
        Assert.True(success.FindItem("OKBtn", true).GetVisibility());

        success.OnClick(success.FindItem("OKBtn", true));
        PlayerLoop.RunFrame();
        Assert.True(success == null);
        Assert.Null(KAUI.pExclusiveUI);
    }

    [Fact]
    public void TheCheatButtonsUnlockEveryMarkedLevelOrResetProgressWhenSomethingListens()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        // With the cheats shown, GUI.Press makes the button with that text report a press during
        // the next frame's OnGUI.
        manager.pHideCheat = false;
        GUI.Press("unlock all");
        PlayerLoop.RunFrame();
        // With nothing subscribed to OnDataReady, "unlock all" leaves level 1 as the last
        // unlocked.
        Assert.Equal(1, manager.pLastUnlockedLevel);

        int unlocked = 0;
        manager.OnDataReady += delegate(int inLastUnlocked, int inLastPlayed) { unlocked = inLastUnlocked; };
        GUI.Press("unlock all");
        PlayerLoop.RunFrame();
        Assert.Equal(MapScene.LEVEL_MARKER_COUNT, unlocked);
        Assert.Equal(MapScene.LEVEL_MARKER_COUNT, manager.pLastUnlockedLevel);

        manager.OnLevelCleared(4);
        GUI.Press("Reset progress");
        PlayerLoop.RunFrame();
        Assert.Equal(1, manager.pLastUnlockedLevel);
        // The reset is expected to be saved, so the stored save also holds level 1.
        Assert.Contains("<_LastUnlockedLevel>1<", GameServer._PairData[0][manager._PairDataKey]);
    }

    [Fact]
    public void TheFacebookInterstitialIsShownOnceOnlyInTheFacebookAppWithTheAdReady()
    {
        string log = TestMap.Log(delegate { TestMap.Start(); });
        Assert.DoesNotContain("Ad displayed", log);

        log = TestMap.Log(delegate
        {
            // The ad is not ready while the map reloads and becomes ready before three more frames
            // run. The test expects exactly one display.
            TestMap.Reset();
            ProductConfig.pFacebookApp = true;
            AdManager.pIsReady = false;
            TestMap.Reload();
            AdManager.pIsReady = true;
            MapScene.RunFrames(delegate { return false; }, 3);
        });
        // Splitting on the message gives one piece more than the number of times it appears.
        Assert.Equal(1, log.Split(new string[] { "Ad displayed: FACEBOOK_INT ALWAYS" }, System.StringSplitOptions.None).Length - 1);
    }
}
