/*
 * Builds in code the objects the map scene holds, then lets the caller drive frames until a
 * condition holds. Build asks the engine for the map level and then creates the level manager,
 * HUD, buy popup, companion selection with its menu and template, unlock clouds, progression
 * manager, common level and level markers, and fills the manager's fields from them. The clouds
 * send their messages to the manager's own object, and the common level waits on that object.
 * RunFrames is the only loop: each pass runs one engine frame through PlayerLoop. The caller
 * builds first, then waits with RunFrames for the manager to report ready.
 */
using System;
using UnityEngine;

/// <summary>
/// The host's part: builds the map scene's objects as the engine would load them from the scene
/// file, which does not exist here, and runs frames.
/// </summary>
public static class MapScene
{
    public const string MAP_LEVEL = "LevelMapEM";
    public const int LEVEL_MARKER_COUNT = 6;

    /// <summary>
    /// Runs frames until inDone answers true; false when it still doesn't after inMaxFrames.
    /// </summary>
    public static bool RunFrames(Func<bool> inDone, int inMaxFrames = 100)
    {
        // The condition is checked before every frame, so no frame runs once it is already true,
        // and none runs at all when inMaxFrames is 0.
        for (int frame = 0; frame < inMaxFrames && !inDone(); ++frame)
        {
            PlayerLoop.RunFrame();
        }
        // Checked once more after the loop so a condition met during the last allowed frame still
        // counts. With inMaxFrames 100 and readiness reached in frame 100, the loop stops on the
        // count and this still returns true.
        return inDone();
    }

    /// <summary>
    /// Loads the map scene and returns its level manager. On a reload the scene's manager is a
    /// second copy that hands its references to the persistent one.
    /// </summary>
    public static ElementMatchLevelManager Build()
    {
        RsResourceManager.LoadLevel(MAP_LEVEL);
        GameObject managerObject = new GameObject("PfElementMatchLevelManager");
        ElementMatchLevelManager manager = managerObject.AddComponent<ElementMatchLevelManager>();

        UiHUDCompactMenu hud = new GameObject("PfUiHUDCompact").AddComponent<UiHUDCompactMenu>();
        // Money.UpdateDisplay looks up TxtMoney by name below the HUD, so these names must stay as
        // they are.
        AddWidgets(hud.gameObject, "TxtLives", "TxtLifeTimer", "TxtMoney");
        // The life timer text starts hidden.
        hud.FindItem("TxtLifeTimer", true).SetVisibility(false);

        UiBuyPopup buyPopup = new GameObject("PfUiBuyPopup").AddComponent<UiBuyPopup>();
        AddWidgets(buyPopup.gameObject, "TxtTitle", "TxtDescription", "IcoItem", "TxtQuantity", "BtnBuy");
        buyPopup.mTxtQuantity = buyPopup.FindItem("TxtQuantity", true);
        // The quantity starts at one.
        buyPopup.mTxtQuantity.SetText("1");
        // The popup must start hidden: Program treats a visible popup after LoadLevel as the sign
        // that the level is locked.
        buyPopup.SetVisibility(false);

        UiCompanionSelection selection = new GameObject("PfUiCompanionSelection").AddComponent<UiCompanionSelection>();
        AddWidgets(selection.gameObject, "BtnPlay", "TxtDragonCount", "TxtBoosterDescription");
        selection.SetVisibility(false);
        GameObject menuObject = new GameObject("CompanionMenu");
        // The menu object is a child of the selection UI, so recursive FindItem calls on the
        // selection also reach it.
        menuObject.transform.parent = selection.transform;
        menuObject.AddComponent<UIPanel>().clipRange = new Vector4(0, 0, 400, 200);
        menuObject.AddComponent<UIGrid>().cellWidth = 120;
        UiCompanionSelectionMenu menu = menuObject.AddComponent<UiCompanionSelectionMenu>();
        menu._ParentUi = selection;
        // The template is built under the selection object, not under the menu, and the menu gets
        // it as its template.
        menu._Template = BuildCompanionTemplate(selection.gameObject);

        manager._HUDMenu = hud;
        manager._UiBuyPopup = buyPopup;
        manager._CompanionMenu = menu;
        // Clicks on this cloud reach the manager's object through ObCloudClickable.OnClick.
        manager._UnlockCloudObject = BuildCloud("PfUnlockCloud", managerObject).transform;
        // The Fire Dragon's middle booster has item ID 0, which Boost turns into NO_BOOSTER, so it
        // is an empty slot between two real ones.
        manager._DragonCompanions = new DragonCompanion[]
        {
            Dragon("Fire Dragon", 1, Boost(10001, 1, "Burns a row."), Boost(0, 1, string.Empty), Boost(10002, 3, "Burns a column.")),
            Dragon("Water Dragon", 2, Boost(10011, 2, "Washes a row."), Boost(10012, 4, "Floods the board.")),
            Dragon("Earth Dragon", 3, Boost(10021, 3, "Shakes a row."), Boost(10022, 5, "Quakes the board.")),
        };
        // The islands unlock at levels 1 and 4.
        manager._IslandCompanions = new IslandCompanion[] { Island("Fire Island", 1), Island("Water Island", 4) };
        CommonBooster shuffle = new CommonBooster();
        shuffle._ItemID = 20001;
        shuffle._Type = EMBoosterType.POWER_UP;
        shuffle._BoosterSpriteName = "IcoShuffle";
        manager._CommonBoosters = new CommonBooster[] { shuffle };
        manager._MapBooster = new Booster[] { Boost(30000, 1, "Opens the first island."), Boost(30001, 4, "Opens the second island.") };
        manager._SocialDraganUnlockedEventSharePrompt = Prompt("New dragon!", "You unlocked [[dragonname]]! Share it?");
        manager._SocialIslandUnlockedEventSharePrompt = Prompt("New island!", "You reached [[islandname]]! Share it?");
        manager._SocialDraganUnlockedEventShareData = Share("https://www.example.com/dragons", "Dragons", "I unlocked [[dragonname]]!", "dragon.png");
        manager._SocialIslandUnlockedEventShareData = Share("https://www.example.com/islands", "Islands", "I reached [[islandname]]!", "island.png");

        EMMapProgressionManager progression = new GameObject("PfMapProgression").AddComponent<EMMapProgressionManager>();
        // A single progression cloud, named "1", also messages the manager's object. Awake on this
        // component makes it EMMapProgressionManager.pInstance, which Program reads.
        progression._Clouds = new GameObject[] { BuildCloud("1", managerObject) };

        CoCommonLevel level = new GameObject("PfCommonLevel").AddComponent<CoCommonLevel>();
        // The common level waits only for the manager's object.
        level._CheckReadyStatusList = new GameObject[] { managerObject };

        for (int index = 1; index <= LEVEL_MARKER_COUNT; ++index)
        {
            // ToString("00") pads the index, giving LevelMarker01 through LevelMarker06.
            new GameObject("LevelMarker" + index.ToString("00")).AddComponent<EMLevelMarker>();
        }
        return manager;
    }

    private static void AddWidgets(GameObject inParent, params string[] inNames)
    {
        foreach (string name in inNames)
        {
            GameUtilities.AddWidget(inParent, name);
        }
    }

    private static KAWidget BuildCompanionTemplate(GameObject inParent)
    {
        // Builds CompanionTemplate > Companion > BtnCompanion > IcoCompanionHighlightBkg.
        // Companion and the highlight start hidden.
        KAWidget template = GameUtilities.AddWidget(inParent, "CompanionTemplate");
        KAWidget companion = GameUtilities.AddWidget(template.gameObject, "Companion");
        companion.SetVisibility(false);
        KAWidget button = GameUtilities.AddWidget(companion.gameObject, "BtnCompanion");
        GameUtilities.AddWidget(button.gameObject, "IcoCompanionHighlightBkg").SetVisibility(false);
        AddWidgets(companion.gameObject, "IcoCompanion", "IcoCompanionBkg");
        // There are three booster slots, the most any dragon above has.
        for (int index = 1; index <= 3; ++index)
        {
            // "d2" gives "01", "02" and "03", so the names run BtnBooster01, IcoBoost01,
            // TxtBoosterCount01 and so on.
            string number = index.ToString("d2");
            KAWidget booster = GameUtilities.AddWidget(companion.gameObject, "BtnBooster" + number);
            AddWidgets(booster.gameObject, "IcoBoostBkg", "IcoBoost" + number);
            // The count text gets its sprite for the first time here, so "BoosterCountBkg" also
            // becomes its pOrgSprite.
            GameUtilities.AddWidget(booster.gameObject, "TxtBoosterCount" + number).SetSprite("BoosterCountBkg");
        }
        return template;
    }

    private static GameObject BuildCloud(string inName, GameObject inMessageObject)
    {
        GameObject cloud = new GameObject(inName);
        GameObject starsText = new GameObject("TxtStars");
        starsText.transform.parent = cloud.transform;
        ObCloudClickable clickable = cloud.AddComponent<ObCloudClickable>();
        // The stars text is a TextMesh on a child of the cloud.
        clickable._StarsText = starsText.AddComponent<TextMesh>();
        clickable._MessageObject = inMessageObject;
        return cloud;
    }

    private static Booster Boost(int inItemID, int inLevelID, string inDescription)
    {
        Booster booster = new Booster();
        booster._ItemID = inItemID;
        booster._LevelID = inLevelID;
        // Item ID 0 marks an empty slot; any other ID is a power-up.
        booster._Type = inItemID == 0 ? EMBoosterType.NO_BOOSTER : EMBoosterType.POWER_UP;
        // The sprite name is built from the ID: 10001 gives "IcoBooster10001", and 0 gives
        // "IcoBooster0".
        booster._BoosterSpriteName = "IcoBooster" + inItemID;
        booster._BoosterAddSpriteName = "IcoBoosterAdd";
        booster._BoosterDescriptionText = new LocaleString(inDescription);
        return booster;
    }

    private static DragonCompanion Dragon(string inName, int inUnlockLevelID, params Booster[] inBoosters)
    {
        DragonCompanion dragon = new DragonCompanion();
        dragon._Name = inName;
        dragon._UnlockLevelID = inUnlockLevelID;
        // Spaces are removed, so "Fire Dragon" gives "IcoFireDragon" here and "BkgFireDragon"
        // below.
        dragon._CompanionSpriteName = "Ico" + inName.Replace(" ", string.Empty);
        dragon._BackgroundSpriteName = "Bkg" + inName.Replace(" ", string.Empty);
        dragon._Boosters = inBoosters;
        return dragon;
    }

    private static IslandCompanion Island(string inName, int inUnlockLevelID)
    {
        IslandCompanion island = new IslandCompanion();
        island._Name = inName;
        island._UnlockLevelID = inUnlockLevelID;
        return island;
    }

    private static KASocialPrompt Prompt(string inTitle, string inMessage)
    {
        KASocialPrompt prompt = new KASocialPrompt();
        prompt._Title = new LocaleString(inTitle);
        prompt._Message = new LocaleString(inMessage);
        return prompt;
    }

    private static KASocialShare Share(string inLink, string inLinkName, string inDescription, string inPicture)
    {
        KASocialShare share = new KASocialShare();
        share._Link = inLink;
        share._LinkName = new LocaleString(inLinkName);
        share._LinkDescription = new LocaleString(inDescription);
        share._Picture = inPicture;
        return share;
    }
}
