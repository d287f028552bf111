/*
 * Checks the companion menu shown before a level: which dragon companions are listed and where
 * they sit, how each entry's icons and booster buttons are filled from inventory, and how boosters
 * are found by item id. Each test starts a new map through TestMap.Start and sets
 * EMLevelMarker.pLevelIndex before ShowCompanionMenu, because the list the tests expect changes
 * with that index.
 */
using System.Linq;
using Xunit;

public class CompanionMenuTests
{
    [Fact]
    public void AtTheFrontierLevelTheDragonUnlockedThereIsTheOnlyOneListedAndIsCentred()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        // Two of booster 10001 make the first slot read "2". Booster 10002 is never added, so the
        // second slot is expected to show the add sprite instead of a count.
        CommonInventoryData.pInstance.AddItem(10001, 2);
        EMLevelMarker.pLevelIndex = 1;

        manager.ShowCompanionMenu();
        Assert.True(manager._CompanionMenu._ParentUi.GetVisibility());
        KAWidget item = Assert.Single(manager._CompanionMenu.GetItems());
        Assert.Equal("CompanionID0", item.name);
        // A single entry is expected at x 140. The next test expects the second of two entries at
        // x 120.
        Assert.Equal(140, item.GetPosition().x);
        Assert.Equal("1", manager._CompanionMenu._ParentUi.FindItem("TxtDragonCount", true).GetText());

        KAWidget companion = item.FindChildItem("Companion");
        Assert.True(companion.GetVisibility());
        Assert.Equal("IcoFireDragon", companion.FindChildItem("IcoCompanion").GetSprite());
        Assert.Equal("BkgFireDragon", companion.FindChildItem("IcoCompanionBkg").GetSprite());
        Assert.Equal(0, companion.FindChildItem("BtnCompanion").GetUserDataInt());
        Assert.True(companion.FindChildItem("IcoCompanionHighlightBkg").GetVisibility());
        // The template's own Companion child stays hidden, so the entries are filled copies and
        // showing them leaves the template as it was.
        Assert.False(manager._CompanionMenu._Template.FindChildItem("Companion").GetVisibility());

        KAWidget first = companion.FindChildItem("BtnBooster01");
        Assert.Equal("IcoBooster10001", first.FindChildItem("IcoBoost01").GetSprite());
        Assert.Equal("2", first.FindChildItem("TxtBoosterCount01").GetText());
        Assert.Same(manager._DragonCompanions[0]._Boosters[0], first.GetUserData());
        KAWidget second = companion.FindChildItem("BtnBooster02");
        Assert.Equal("IcoBooster10002", second.FindChildItem("IcoBoost02").GetSprite());
        Assert.Equal("IcoBoosterAdd", second.FindChildItem("TxtBoosterCount02").GetSprite());
        Assert.Equal("BoosterCountBkg", ((UiBoosterCountSpriteData)second.FindChildItem("TxtBoosterCount02").GetUserData())._CountSpriteName);
        // The second booster button holds its sprites but is expected to be hidden. The third is
        // visible with no icon sprite.
        Assert.False(second.GetVisibility());
        Assert.True(companion.FindChildItem("BtnBooster03").GetVisibility());
        Assert.Null(companion.FindChildItem("BtnBooster03").FindChildItem("IcoBoost03").GetSprite());

        Assert.Equal(0, manager.pSelectedCompanion);
        // Assert.Same requires the static list to be the selected companion's own list, not a
        // copy.
        Assert.Same(manager._DragonCompanions[0]._Boosters, ElementMatchLevelManager.pBoosters);
    }

    [Fact]
    public void BelowTheFrontierTheLevelsCompanionDataDecidesAndNoCompanionDisablesPlay()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        // Clearing level 4 first lets the menu be built for levels 2 and 4 below the frontier.
        manager.OnLevelCleared(4);
        UiCompanionSelection selection = (UiCompanionSelection)manager._CompanionMenu._ParentUi;
        EMLevelMarker.pLevelIndex = 2;

        manager.ShowCompanionMenu();
        Assert.Equal(2, manager._CompanionMenu.GetItems().Count);
        Assert.Equal("CompanionID1", manager._CompanionMenu.GetItemAt(1).name);
        Assert.Equal(120, manager._CompanionMenu.GetItemAt(1).GetPosition().x);
        // Only the first entry is highlighted, because companion 0 is the one selected.
        Assert.False(manager._CompanionMenu.GetItemAt(1).FindChildItem("IcoCompanionHighlightBkg").GetVisibility());
        Assert.Equal(KAUIState.INTERACTIVE, selection.FindItem("BtnPlay", true).GetState());

        EMLevelMarker.pLevelIndex = 4;
        manager.ShowCompanionMenu();
        // Removed entries are destroyed only at the end of a frame, so a frame must run before
        // FindObjectsOfType stops finding them.
        UnityEngine.PlayerLoop.RunFrame();
        Assert.Empty(manager._CompanionMenu.GetItems());
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<KAWidget>(), widget => widget.name.StartsWith("CompanionID"));
        Assert.Equal(KAUIState.DISABLED, selection.FindItem("BtnPlay", true).GetState());
        Assert.Equal("0", selection.FindItem("TxtDragonCount", true).GetText());
        // With no companion for level 4, Play is disabled, the count reads "0" and no booster list
        // is set.
        Assert.Null(ElementMatchLevelManager.pBoosters);
    }

    [Fact]
    public void BoostersAreFoundByItemIdDragonsFirstAndTheirDescriptionShown()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        // No booster list is set before a menu is shown, while the common boosters are published
        // as soon as the map starts.
        Assert.Null(ElementMatchLevelManager.pBoosters);
        Assert.Same(manager._CommonBoosters, ElementMatchLevelManager.pCommonBoosters);

        // Giving a common booster the same id as a dragon booster shows that the dragon's booster
        // is returned first.
        manager._CommonBoosters[0]._ItemID = 10011;
        Assert.Same(manager._DragonCompanions[1]._Boosters[0], manager.GetBoosterFromItemID(10011));
        manager._CommonBoosters[0]._ItemID = 20001;
        Assert.Same(manager._CommonBoosters[0], manager.GetBoosterFromItemID(20001));
        // An id that no booster has gives null.
        Assert.Null(manager.GetBoosterFromItemID(99999));

        manager.SetBoosterDescription(10012);
        Assert.Equal("Floods the board.", manager._CompanionMenu._ParentUi.FindItem("TxtBoosterDescription", true).GetText());
    }
}
