/*
 * Plays the game end to end through Program.Run lines such as press, wait, drive, crash and
 * engine, then checks which named objects are shown, their texts and the saved progress. Each test
 * begins on the title screen that the base class loads with a new save folder, and loading
 * GameScene again inside a test checks what was kept.
 */
using EVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>The game's jobs, played through the scene's buttons as the host program plays them.</summary>
public class PlayTests : GameTest
{
    [Fact]
    public void ThePreloaderOpensTheGameScene()
    {
        SceneManager.LoadScene("Preloader");
        Player.Frame(0.1f);

        Assert.Equal("GameScene", Player.sceneName);
        Assert.True(Shown("Start"));
    }

    [Fact]
    public void TheLevelSelectListsPacksThenTheirLevels()
    {
        // Two stars on the first level open the second, show two of its three stars and leave the
        // third locked; pack 2 stays locked while level index 9 has no stars.
        Saved.starsLevels[0] = 2;
        Run("press Start");
        Assert.Equal("PACK 02", TextOf("Pack2"));
        Assert.False(Shown("Pack1Lock"));
        Assert.True(Shown("Pack2Lock"));

        Run("press Pack1");
        Assert.Equal("02", TextOf("Level2Number"));
        Assert.True(Shown("Level3Lock"));
        Assert.False(Shown("Level3Number"));
        Assert.True(Shown("Level1Star2"));
        Assert.False(Shown("Level1Star3"));

        Run("press Back");
        Assert.True(Shown("Pack1"));
        Assert.False(Shown("Level1"));
    }

    [Fact]
    public void AVideoUnlocksALockedLevelAndAnOpenOneGoesToTheGarage()
    {
        Run("press Start", "press Pack1");
        // With no video ready the stub never calls back, so the press changes nothing; once ready
        // the video counts as watched and the level unlocks, and a further press opens the garage
        // on zero-based level 1.
        GlobalAdManager.Instance.videoReady = false;
        Run("press Level2");
        Assert.True(Shown("Level2Lock"));
        Assert.False(Shown("Level2Unlock"));

        GlobalAdManager.Instance.videoReady = true;
        Run("press Level2");
        Assert.False(Shown("Level2Lock"));

        Run("press Level2");
        Assert.True(Shown("GarageScreen"));
        Assert.Equal(1, DataManager.Instance.currentLevel);
    }

    [Fact]
    public void TheGarageBrowsesAndBuysCars()
    {
        Run("press Start", "press Pack1", "press Level1");
        Assert.False(Shown("Left"));
        Assert.False(Shown("Buy"));

        // The first car is owned, so neither Left nor Buy shows; the second costs 10, so 15
        // diamonds leave 5 and Buy gives way to Play, while too few diamonds open the store.
        Run("press Right");
        Assert.Equal("Buy for 10", TextOf("BuyLabel"));
        Assert.False(Shown("Play"));
        Run("press Buy");
        Assert.True(Shown("Store"));

        Run("press Close");
        Saved.diamonds = 15;
        Run("press Buy");
        Assert.Equal(5, Saved.diamonds);
        Assert.False(Shown("Buy"));
        Run("press Play");
        Assert.True(Shown("Hud"));
    }

    [Fact]
    public void ALevelGoesThroughItsSpotsInOrderToTheCompletePanel()
    {
        Run("press Start", "press Pack1", "press Level1", "press Play");
        Assert.True(Shown("Tutorial"));
        Assert.Equal("01:30", TextOf("Time"));

        // Each drive line takes the car to an x, z point, and the spots must be reached in order,
        // so (100, 200) first does not complete the level; about two seconds stays under the
        // 30-second target, earning three stars.
        Run("press CloseTutorial", "press Go", "wait 2", "drive 100 200");
        Assert.InRange(GameHud.Instance.levelTime, 2f, 2.3f);
        Assert.False(Shown("Complete"));

        Run("drive 0 100", "drive 100 100", "drive 100 200");
        Assert.Equal("Mission 1", TextOf("Mission"));
        Assert.Equal("Target Time 00:30", TextOf("TargetTime"));
        Assert.Equal("Mission Time 00:02", TextOf("MissionTime"));
        Assert.True(Shown("WinStar3"));
        Assert.True(Shown("Next"));

        SceneManager.LoadScene("GameScene");
        Assert.Equal(3, Saved.starsLevels[0]);
    }

    [Fact]
    public void TheLastLevelHasNoNext()
    {
        // Unlocking indexes 20 and 29 opens the first and tenth levels of the third pack without
        // playing the packs before it.
        Saved.unlockedLevels[20] = Saved.unlockedLevels[29] = true;
        Run("press Start", "press Pack3", "press Level10", "press Play", "press Go", "drive 0 100", "drive 100 100", "drive 100 200");

        Assert.Equal("Mission 10", TextOf("Mission"));
        Assert.False(Shown("Next"));
    }

    [Fact]
    public void ATimeOutOffersAContinueThenTheFailPanel()
    {
        StartFirstLevel();
        // Ninety-one seconds passes the 01:30 limit. A free continue restarts the clock near zero;
        // at the next time-out ContinueFor1 opens the store with no diamonds and spends the one
        // diamond once it is there.
        Run("wait 91");
        Assert.Equal("Time over", TextOf("HitTitle"));
        Run("press ContinueFree");
        Assert.True(Shown("Hud"));
        Assert.InRange(GameHud.Instance.levelTime, 0f, 0.2f);

        Run("wait 91", "press ContinueFor1");
        Assert.True(Shown("Store"));
        Run("press Close");
        Saved.diamonds = 1;
        Run("press ContinueFor1");
        Assert.Equal(0, Saved.diamonds);
        Assert.True(Shown("Hud"));

        Run("wait 91", "press Abandon");
        Assert.Equal("Time over!", TextOf("FailTitle"));
    }

    [Fact]
    public void ACrashFailsAtTheFirstSpotAndOffersAContinueLater()
    {
        StartFirstLevel();
        // A crash before any spot goes straight to the fail panel; after a spot is reached a crash
        // offers a continue.
        Run("crash");
        Assert.Equal("You crashed!", TextOf("FailTitle"));

        Run("press Restart", "press Go", "drive 0 100", "crash");
        Assert.Equal("CRASHED", TextOf("HitTitle"));
    }

    [Fact]
    public void CrashContinueFacesTheNextSpot()
    {
        StartFirstLevel();
        // Continuing after the (100, 100) spot puts the car back on it with yaw 0, pointing along
        // z toward the (100, 200) spot.
        Run("drive 0 100", "drive 100 100", "crash", "press ContinueFree");

        Transform car = PlayerCar.Instance.transform;
        Assert.Equal(new Vector3(100f, 0f, 100f), car.position);
        Assert.Equal(0f, car.eulerAngles.y);
    }

    [Fact]
    public void PauseStopsTheClockAndTheCarUntilResume()
    {
        StartFirstLevel();
        Run("press Pause");
        float time = GameHud.Instance.levelTime;
        Run("wait 1");
        Assert.Equal(time, GameHud.Instance.levelTime);
        Assert.True(PlayerCar.Instance.GetComponent<RigidbodyPause>().pause);

        Run("press Resume", "wait 1");
        Assert.True(GameHud.Instance.levelTime > time);
        Assert.False(PlayerCar.Instance.GetComponent<RigidbodyPause>().pause);
    }

    [Fact]
    public void AfterALevelItsButtonsRestartItOrLeaveIt()
    {
        StartFirstLevel();
        // Restart sets the clock to 0, the car to the origin and the first checkpoint back; Next
        // after a win opens the garage on level index 1, and Levels, Garage and Menu each lead to
        // their own screen.
        Run("wait 1", "drive 0 100", "crash", "press Abandon", "press Restart");
        Assert.Equal(0f, GameHud.Instance.levelTime);
        Assert.Equal(Vector3.zero, PlayerCar.Instance.transform.position);
        Assert.True(Shown("CheckPoint1"));

        Run("press Go", "drive 0 100", "drive 100 100", "drive 100 200", "press Next");
        Assert.True(Shown("GarageScreen"));
        Assert.Equal(1, DataManager.Instance.currentLevel);

        Run("press Play", "crash", "press Levels");
        Assert.True(Shown("Pack1"));
        Run("press Pack1", "press Level1", "press Play", "crash", "press Garage");
        Assert.True(Shown("GarageScreen"));
        Run("press Play", "crash", "press Menu");
        Assert.True(Shown("Start"));
        Assert.False(Shown("LevelSelect"));
    }

    [Fact]
    public void TheCarShowsItsSkinRunsItsEngineAndTurnsItsWheels()
    {
        // Owning the second car lets Right pick it, so its skin replaces the first; engine on and
        // off set the Vertical axis to 1 and -1 and the exhaust size to 1 and 0.
        Saved.boughtCars[1] = true;
        Run("press Start", "press Pack1", "press Level1", "press Right", "press Play", "press CloseTutorial");
        Assert.True(Shown("Skin2"));
        Assert.False(Shown("Skin1"));

        EllipsoidParticleEmitter exhaust = GameObject.Find("ExhaustLeft").GetComponent<EllipsoidParticleEmitter>();
        Run("engine on");
        Assert.Equal(1f, CrossPlatformInputManager.GetAxis("Vertical"));
        Assert.Equal(1f, exhaust.maxSize);
        Run("engine off");
        Assert.Equal(-1f, CrossPlatformInputManager.GetAxis("Vertical"));
        Assert.Equal(0f, exhaust.maxSize);

        Animation wheel = GameObject.Find("FWheel").GetComponent<Animation>();
        // The front wheel animation runs once a drag of 0.2 is set and stops after a restart.
        PlayerCar.Instance.GetComponent<Rigidbody>().drag = 0.2f;
        Run("wait 0.1");
        Assert.True(wheel.isPlaying);
        PlayerCar.Instance.GetComponent<Rigidbody>().drag = 0f;
        Run("crash", "press Restart");
        Assert.False(wheel.isPlaying);
    }

    [Fact]
    public void TheMinimapTurnsWithTheCarAndPinsTheTarget()
    {
        StartFirstLevel();
        Transform icon = GameObject.Find("CheckpointIcon").transform;
        Assert.Equal(90f, icon.localPosition.magnitude, 3);
        Assert.False(Shown("ParkingIcon"));

        // At (50, 50) the map turns 45 degrees, and its offset of 70.711 is sqrt(50² + 50²);
        // reaching the two spots before (100, 200) swaps the checkpoint icon for the parking icon.
        Run("drive 50 50");
        Transform map = GameObject.Find("Map").transform;
        Assert.Equal(45f, map.eulerAngles.z, 3);
        Assert.Equal(70.711f, map.localPosition.y, 3);
        Assert.Equal(70.711f, icon.localPosition.x, 3);

        Run("drive 0 100", "drive 100 100");
        Assert.True(Shown("ParkingIcon"));
        Assert.False(Shown("CheckpointIcon"));
    }

    [Fact]
    public void TheDiamondsTextFollowsTheDiamonds()
    {
        Saved.diamonds = 7;
        Run("wait 0.1");

        Assert.Equal("7", TextOf("Diamonds"));
    }

    [Fact]
    public void ProgressIsReadBackWhenTheSceneLoadsAgain()
    {
        Saved.diamonds = 15;
        // Level2 is pressed twice, once to unlock it by video and once to open the garage; the car
        // costs 10 of the 15 diamonds, and all three changes survive the reload.
        Run("press Start", "press Pack1", "press Level2", "press Level2", "press Right", "press Buy");
        SceneManager.LoadScene("GameScene");

        Assert.Equal(5, Saved.diamonds);
        Assert.True(Saved.unlockedLevels[1]);
        Assert.True(Saved.boughtCars[1]);
    }
}
