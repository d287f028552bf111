/*
 * Checks the locked map section that is reached at level 4: the buy popup when a locked level is
 * picked, opening the section by purchase or by stars, the map clouds that cover it, and the
 * clickable unlock clouds that SetupUnlockClouds places.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LockedSectionTests
{
    /// <summary>
    /// The unlock clouds are told apart from the map's own clouds by the name "1" and a z of -2,
    /// which is where SetupUnlockClouds puts them from a zero base.
    /// </summary>
    private static ObCloudClickable[] UnlockClouds()
    {
        return Object.FindObjectsOfType<ObCloudClickable>().Where(cloud => cloud.name == "1" && cloud.transform.position.z == -2).ToArray();
    }

    [Fact]
    public void ALockedLevelOpensTheBuyPopupAndAPaidPurchaseOpensItsSection()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        // An unlock cloud is placed first so the test can check that the purchase hides it.
        manager.SetupUnlockClouds(3, Vector3.zero);
        UiBuyPopup popup = manager._UiBuyPopup;

        manager.LoadLevel(4);
        PlayerLoop.RunFrame();
        Assert.Equal(MapScene.MAP_LEVEL, RsResourceManager.pCurrentLevel);
        Assert.True(popup.GetVisibility());
        Assert.Equal("Need More Gems", popup.FindItem("TxtTitle", true).GetText());
        Assert.Equal("You need at least 6 to play this level", popup.FindItem("TxtDescription", true).GetText());
        Assert.Equal(manager._MapBooster[1]._BoosterSpriteName, popup.FindItem("IcoItem", true).GetSprite());
        Assert.Equal(string.Empty, popup.mTxtQuantity.GetText());

        // Until AppStore.AnswerPaidForTest is called, Buy adds nothing and leaves the cloud
        // showing.
        popup.OnClick(popup.FindItem("BtnBuy", true));
        Assert.Null(CommonInventoryData.pInstance.FindItem(manager._MapBooster[1]._ItemID));
        Assert.True(UnlockClouds()[0].gameObject.activeSelf);

        AppStore.AnswerPaidForTest(true);
        popup.OnClick(popup.FindItem("BtnBuy", true));
        // A paid purchase adds one booster, hides the unlock cloud and closes the popup, and the
        // same level then loads the game scene.
        Assert.Equal(1, CommonInventoryData.pInstance.GetQuantity(manager._MapBooster[1]._ItemID));
        Assert.False(UnlockClouds()[0].gameObject.activeSelf);
        Assert.False(popup.GetVisibility());

        manager.LoadLevel(4);
        Assert.True(MapScene.RunFrames(delegate { return RsResourceManager.pCurrentLevel == manager._GameScene; }));
    }

    [Fact]
    public void EnoughStarsOpenASectionAndEnteringItHidesTheMapsCloudsUpToIt()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        // Three stars on each of levels 1 and 2 make 6, which meets the "at least 6" from the
        // popup test and shows as "6/6".
        manager.SetStars(1, 3);
        manager.SetStars(2, 3);
        GameObject mapCloud = EMMapProgressionManager.pInstance._Clouds[0];

        manager.LoadLevel(4);
        Assert.False(manager._UiBuyPopup.GetVisibility());
        Assert.False(mapCloud.activeSelf);
        Assert.Equal("6/6", mapCloud.GetComponent<ObCloudClickable>()._StarsText.text);
        Assert.True(MapScene.RunFrames(delegate { return RsResourceManager.pCurrentLevel == manager._GameScene; }));
    }

    [Fact]
    public void ShowCloudsChangesTheCloudsOnlyOnTheMapScene()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        GameObject mapCloud = EMMapProgressionManager.pInstance._Clouds[0];
        // After switching to the game scene, ShowClouds is expected to leave the map cloud as it
        // is.
        RsResourceManager.LoadLevel(manager._GameScene);

        manager.ShowClouds(0);
        Assert.True(mapCloud.activeSelf);
    }

    [Fact]
    public void SetupUnlockCloudsMakesOneCloudAtTheFirstLevelOfALockedSection()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        // Indexes 0, 6 and 2 place no cloud. Index 3 places one, and calling it again does not add
        // a second.
        manager.SetupUnlockClouds(0, Vector3.zero);
        manager.SetupUnlockClouds(6, Vector3.zero);
        manager.SetupUnlockClouds(2, Vector3.zero);
        Assert.Empty(UnlockClouds());

        manager.SetupUnlockClouds(3, Vector3.zero);
        manager.SetupUnlockClouds(3, Vector3.zero);
        ObCloudClickable cloud = Assert.Single(UnlockClouds());
        // From a zero base, the cloud is expected one unit up at z -2.
        Assert.Equal(new Vector3(0, 1, -2), cloud.transform.position);
        Assert.Equal("0/6", cloud._StarsText.text);
        // The cloud must have its own stars text, not the prefab's, or writing one cloud's count
        // would change the prefab's.
        Assert.NotSame(manager._UnlockCloudObject.GetComponent<ObCloudClickable>()._StarsText, cloud._StarsText);
        Assert.Same(manager.gameObject, cloud._MessageObject);
    }

    [Fact]
    public void ACloudClickShowsTheLockedMessageUntilTheSectionIsReachedThenTheBuyPopup()
    {
        ElementMatchLevelManager manager = TestMap.Start();
        ObCloudClickable cloud = EMMapProgressionManager.pInstance._Clouds[0].GetComponent<ObCloudClickable>();

        cloud.OnClick();
        KAUIGenericDB dialog = (KAUIGenericDB)KAUI.pExclusiveUI;
        Assert.Equal(manager._LevelLocked._Text, dialog.FindItem("TxtDialog", true).GetText());
        Assert.False(manager._UiBuyPopup.GetVisibility());
        dialog.OnClick(dialog.FindItem("OKBtn", true));
        // The OK click destroys the dialog at the end of the frame. After that, the destroyed
        // object compares equal to null.
        PlayerLoop.RunFrame();
        Assert.True(dialog == null);

        // Once level 3 is cleared, the section is reached and a click opens the buy popup instead
        // of the locked message.
        manager.OnLevelCleared(3);
        cloud.OnClick();
        Assert.True(manager._UiBuyPopup.GetVisibility());
        Assert.Equal("You need at least 6 to play this level", manager._UiBuyPopup.FindItem("TxtDescription", true).GetText());
    }
}
