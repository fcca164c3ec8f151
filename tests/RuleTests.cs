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
        data.levelComplete(2);
        data.levelComplete(1);
        Assert.Equal(2, Saved.starsLevels[9]);

        data.setNextLevel();
        Assert.Equal(1, data.currentPack);
        Assert.Equal(0, data.currentLevel);
        Assert.Equal(10, data.currentLevelNormal);
    }
}
