/*
 * Checks the rules behind the screens: which levels and packs open, how stars are scored and kept,
 * what a crash continue costs, and which garage cars can be bought or played.
 */
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void LevelsOpenByStarsOrUnlockAndPacksByTheirFirstLevel()
    {
        DataManager data = DataManager.Instance;
        Assert.True(data.isLevelActive(0, 0));
        Assert.False(data.isLevelActive(0, 1));
        Assert.False(data.isPackActive(1));

        // Unlocking opens that level alone and not its pack, while stars on level index 9, the
        // last of pack 0, open pack 1.
        data.unlockLevel(2, 3);
        Assert.True(data.isLevelActive(2, 3));
        Assert.False(data.isPackActive(2));

        Saved.starsLevels[9] = 1;
        Assert.True(data.isPackActive(1));
    }

    [Fact]
    public void NextLevelCrossesIntoTheNextPackAndCompleteKeepsTheBestStars()
    {
        DataManager data = DataManager.Instance;
        data.currentLevel = 9;
        // The lower second score leaves the 2 stars; the level after index 9 is level 0 of pack 1,
        // which is overall index 10.
        data.levelComplete(2);
        data.levelComplete(1);
        Assert.Equal(2, Saved.starsLevels[9]);

        data.setNextLevel();
        Assert.Equal(1, data.currentPack);
        Assert.Equal(0, data.currentLevel);
        Assert.Equal(10, data.currentLevelNormal);
    }

    [Fact]
    public void StarsFollowTheTargetTimesAndAContinueCapsThemAtTwo()
    {
        StartFirstLevel();
        GameHud hud = GameHud.Instance;
        // 29.9 seconds earns three stars, 30 two and 60 one; after a continue even 10 seconds gets
        // only two.
        hud.levelTime = 29.9f;
        Assert.Equal(3, hud.finalStars);
        hud.levelTime = 30f;
        Assert.Equal(2, hud.finalStars);
        hud.levelTime = 60f;
        Assert.Equal(1, hud.finalStars);
        hud.levelTime = 10f;
        hud.hasGameContinued = true;
        Assert.Equal(2, hud.finalStars);
    }

    [Fact]
    public void ACrashContinueTakesTenSecondsOffButNotBelowZero()
    {
        StartFirstLevel();
        Run("drive 0 100");
        // A continue takes 10 seconds off, so 25 becomes 15, while 7 stops at 0; the 0.2 margin
        // allows for frame time.
        GameHud.Instance.levelTime = 25f;
        Run("crash", "press ContinueFree");
        Assert.InRange(GameHud.Instance.levelTime, 15f, 15.2f);

        GameHud.Instance.levelTime = 7f;
        Run("crash", "press ContinueFree");
        Assert.InRange(GameHud.Instance.levelTime, 0f, 0.2f);
    }

    [Fact]
    public void TheGarageOpensCarsByUpdateLevelAndFreesThemOffPhones()
    {
        // Chosen car 12 shows as locked with neither Buy nor Play; at update level 1, Right
        // reaches the last car, which is for sale, and off phones Left gives a car to play
        // unbought.
        DataManager.Instance.currentCar = 12;
        Run("press Start", "press Pack1", "press Level1");
        Assert.Equal(12, Garage.Instance.maxCars);
        Assert.True(Shown("LockedCar"));
        Assert.False(Shown("Buy"));
        Assert.False(Shown("Play"));

        LocalDataManager.Instance.localData.gameUpdateLevel = 1;
        Run("press Right");
        Assert.False(Shown("Right"));
        Assert.False(Shown("LockedCar"));
        Assert.True(Shown("Buy"));

        Application.isMobilePlatform = false;
        Run("press Left");
        Assert.True(Shown("Play"));
        Assert.False(Shown("Buy"));
    }
}
