/*
 * Checks a new player's map after TestMap.Start: six levels with level 1 unlocked and none played,
 * five lives, no stars, and two island colliders at z 0 and -11, in that order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapStartupTests
{
    [Fact]
    public void NewPlayerMapStartsWithLevelOneFiveLivesAndIslandsLaidOutTowardsMinusZ()
    {
        ElementMatchLevelManager manager = TestMap.Start();

        Assert.Equal(6, manager.pTotalLevelsCount);
        Assert.Equal(1, manager.pLastUnlockedLevel);
        Assert.Equal(0, manager.pLastplayedLevel);
        Assert.Equal(1, EMMapProgressionManager.pInstance.pLastUnlockedLevel);
        Assert.Equal(5, manager.pPlayerLifeCount);
        Assert.Equal(0, manager.GetTotalStars());
        float[] islands = Object.FindObjectsOfType<BoxCollider>().Select(island => island.transform.position.z).ToArray();
        Assert.Equal(new float[] { 0, -11 }, islands);
    }
}
