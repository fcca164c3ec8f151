/*
 * Runs the in-game HUD of a parking level and the round's state machine. OnEnable resets the run
 * (health, clock, state, active map and level) and may show the tutorial. Update then counts time,
 * pauses or resumes the car as the HUD panel loses or regains focus, and ends the run on timeout.
 * A crash or a timeout records failReasonIndex and leads to the continue panel, whose buttons call
 * continueLevelFromFail to roll back the clock and, after a crash, the car's spot. finalStars
 * turns elapsed time into a one-to-three star grade, used by both the live display and winGame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class GameHud : CustomUnitySingleton<GameHud>
{
    private bool tutorialShown;

    /// <summary>
    /// Seconds taken off levelTime when the player continues after a crash.
    /// </summary>
    private const int BONUS_TIME = 10;

    public GameObject hudPanel;

    public GameObject gameContainer;

	public GameObject tutorialPanel;

    public GameObject failPanel;

    public GameObject completePanel;

    public GameObject[] starsObjects;

	public GameObject hitContinuePanel;

	public Text timeLabel;

    public GameObject alertColiders;

    /// <summary>
    /// Set to 0 after a crash and to 1 after a timeout; continueLevelFromFail branches on it and
    /// HitContinuePanel uses it as an index into its titles.
    /// </summary>
    internal int failReasonIndex;

    internal LevelClass currentLevel;

    /// <summary>
    /// Seconds spent in Game state. It is compared with currentLevel.timeLevel, where [0] is the
    /// three-star limit, [1] the two-star limit and [2] the time limit of the level.
    /// </summary>
    internal float levelTime;

    internal ParkingState currentState;

    internal int health;

    /// <summary>
    /// Set by continueLevelFromFail and cleared in OnEnable; while true, finalStars cannot return
    /// 3.
    /// </summary>
    internal bool hasGameContinued;

    public enum ParkingState
    {
        Pause,
        Init,
        Game,
        End
    }

    /// <summary>
    /// Example with timeLevel {30, 60, 90}: levelTime 25 gives 3 stars, or 2 if the run was
    /// continued; 45 gives 2; 70 gives 1. currentLevel must already be assigned by OnEnable.
    /// </summary>
    public int finalStars
    {
        get
        {
            if(levelTime < currentLevel.timeLevel[0] && !hasGameContinued)
            {
                return 3;
            }
            else if(levelTime < currentLevel.timeLevel[1])
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }
    }

    /// <summary>
    /// Stops the engine and records a crash as reason 0. At spot index 0 or below there is no
    /// earlier spot to return to, so the run goes to the fail panel. Otherwise it ends the run,
    /// turns off the alert colliders and shows the continue panel. In both cases the car is paused
    /// only once the panel's tween completes.
    /// </summary>
    public void onPlayerCollision()
    {
        CustomUnitySingleton<PlayerCar>.Instance.isEngineOn = false;
        failReasonIndex = 0;

		if ((CustomUnitySingleton<LevelContainer>.Instance.currentLevel.currentSpotIndex <= 0)) {
			setContinueFailPanel(0);
			CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(null, () => { Utils.playTween(failPanel, true, (g) => {
					CustomUnitySingleton<PlayerCar>.Instance.GetComponent<EVP.RigidbodyPause>().pause = true;
				}, true, -1f); });
		} else {
			currentState = ParkingState.End;
            alertColiders.SetActive(false);
			CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(null, () => { Utils.playTween(hitContinuePanel, true, (g) => {
					CustomUnitySingleton<PlayerCar>.Instance.GetComponent<EVP.RigidbodyPause>().pause = true;
				}, true, -1f); });
			
		}
        
    }

	/// <summary>
	/// Hides every child panel, makes the HUD the base panel and initializes GameController. Only
	/// then does it fetch currentLevel from LevelContainer and activate its map and level, and
	/// currentLevel.initialize() runs after these steps.
	/// </summary>
	void OnEnable()
	{
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        CustomUnitySingleton<UserInterface>.Instance.setPanelEnabled();
        CustomUnitySingleton<UserInterface>.Instance.setBasePanel(hudPanel);
        gameContainer.SetActive(true);
        CustomUnitySingleton<GameController>.Instance.initialize();
        hasGameContinued = false;
        // Each run starts at full health and zero time in Init state; the clock does not move
        // until startGame switches the state to Game.
        health = DataManager.Instance.maxHealth;
        levelTime = 0f;
		currentState = ParkingState.Init;
        currentLevel = CustomUnitySingleton<LevelContainer>.Instance.currentLevel;
        CustomUnitySingleton<LevelContainer>.Instance.setActiveMap(currentLevel.mapObject);
        CustomUnitySingleton<LevelContainer>.Instance.setActiveLevel(DataManager.Instance.currentLevelNormal);
        currentLevel.initialize();
        // Stars start hidden, and Update reveals them by tween on the next frame.
        foreach (GameObject obj in starsObjects) obj.SetActive(false);

        // The tutorial shows only for the first level and at most once while this instance lives,
        // because tutorialShown is never cleared.
        if (!tutorialShown && DataManager.Instance.currentLevelNormal < 1)
        {
            tutorialPanel.SetActive(true);
            tutorialShown = true;
        }
	}

	/// <summary>
	/// Hides the game world, if it still exists, and stops coroutines started on this component.
	/// </summary>
	void OnDisable()
	{
		if (gameContainer != null) {
			gameContainer.SetActive (false);
		}
		StopAllCoroutines ();
	}

    public void endTutorial()
    {
        
    }

    /// <summary>
    /// Switching from Init to Game lets Update start the clock and the per-level updates. It also
    /// re-enables the alert colliders that onPlayerCollision may have turned off.
    /// </summary>
    public void startGame()
    {
        currentState = ParkingState.Game;
        alertColiders.SetActive(true);
    }

	/// <summary>
	/// The countdown label and the stars are refreshed every frame, whatever the state; the label
	/// shows timeLevel[2] minus levelTime.
	/// </summary>
	void Update()
	{
        // Starts the car's train animation whenever its rigidbody drag is above 0.1.
        if (CustomUnitySingleton<PlayerCar>.Instance.GetComponent<Rigidbody>().drag > 0.1f)
        {
            CustomUnitySingleton<PlayerCar>.Instance.StartTrainAnim();
        }

        timeLabel.text = UtilParking.FormatSeconds(currentLevel.timeLevel[2] - levelTime);

        // Star i stays visible while i < finalStars, so the stars drop one at a time as levelTime
        // passes each threshold.
        for (int i = 0; i < starsObjects.Length; i++)
        {
            Utils.setVisibleTween(starsObjects[i], i < finalStars);
        }

        // The pause follows the UI. If another panel covers the HUD during Game, the state becomes
        // Pause and the car is frozen; once the HUD is active again, the state returns to Game.
        // End and Init are left unchanged here.
        if(currentState == ParkingState.Game && !CustomUnitySingleton<UserInterface>.Instance.isPanelActive(hudPanel))
        {
            currentState = ParkingState.Pause;
            CustomUnitySingleton<PlayerCar>.Instance.GetComponent<EVP.RigidbodyPause>().pause = true;
        }
        if(currentState == ParkingState.Pause && CustomUnitySingleton<UserInterface>.Instance.isPanelActive(hudPanel))
        {
            currentState = ParkingState.Game;
        }
        // The clock stops while the level reports parking. Reaching timeLevel[2] ends the run with
        // reason 1 and puts up the continue panel.
        if (currentState == ParkingState.Game && !currentLevel.isParking)
        {
            levelTime += Time.deltaTime;
            if (levelTime >= currentLevel.timeLevel[2])
            {
                failReasonIndex = 1;
                currentState = ParkingState.End;
                CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(hitContinuePanel, delegate {
                    CustomUnitySingleton<PlayerCar>.Instance.GetComponent<EVP.RigidbodyPause>().pause = true;
                });
            }
        }
        // The level logic advances only in Game. The car is unpaused on every such frame, which
        // undoes the pause set when a panel was shown.
        if (currentState == ParkingState.Game)
        {
            currentLevel.mUpdate();
            CustomUnitySingleton<PlayerCar>.Instance.GetComponent<EVP.RigidbodyPause>().pause = false;
        }
		
	}
    /// <summary>
    /// Only records the reason and ends the run; the caller shows the panel.
    /// </summary>
    public void setContinueFailPanel(int reason)
	{
        failReasonIndex = reason;
        currentState = ParkingState.End;
	}
    /// <summary>
    /// Gives up from the continue panel: it hides the panel, logs the abandonment and tweens in the
    /// fail panel.
    /// </summary>
    public void clickAbandonLevel()
    {
        currentState = ParkingState.End;
        hitContinuePanel.SetActive(false);
        AnalyticsManager.Instance.levelEvent("LevelAbandon");

        CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(null, delegate { Utils.playTween(failPanel, true, (a) => {
            }, true, -1f); });
    }
    /// <summary>
    /// Continuing costs one diamond. With no diamonds, the store opens instead and the run stays
    /// ended.
    /// </summary>
    public void clickContinueFor1()
    {
        if (DataManager.Instance.persistentObject.diamonds > 0)
        {
            DataManager.Instance.persistentObject.diamonds--;
            AnalyticsManager.Instance.levelEvent("LevelContinueWithCurrency");
            continueLevelFromFail();
        }
        else
        {
            AnalyticsManager.Instance.levelEvent("LevelContinueWithCurrency_NoFunds");
            CustomUnitySingleton<UserInterface>.Instance.goToPanel(CustomUnitySingleton<UserInterface>.Instance.storePanel);
        }

    }
    /// <summary>
    /// The continue runs only inside the video-ad callback, so it happens only if GlobalAdManager
    /// invokes that callback.
    /// </summary>
    public void clickContinueForFree()
    {
        GlobalAdManager.Instance.showVideoAds(() => {
            AnalyticsManager.Instance.levelEvent("LevelContinueWithAds");
            continueLevelFromFail();
        }, "continue_play");
        
        
    }
    /// <summary>
    /// After a timeout (reason 1) the clock restarts at 0. After a crash it gives back BONUS_TIME
    /// seconds, floored at 0: 14 becomes 4 and 7 becomes 0.
    /// </summary>
    public void continueLevelFromFail()
    {
        if (failReasonIndex == 1)
        {
            levelTime = 0f;
        }
        else
        {
            levelTime = levelTime >= BONUS_TIME ? levelTime - BONUS_TIME : 0;
        }
        // A crash moves the car back one spot and points it toward the level's next spot.
        // onPlayerCollision only offers this continue when currentSpotIndex is above 0, so the
        // index stays non-negative.
        if (failReasonIndex == 0) // Go to last spot
        {
            // The car is paused while it is moved, and Update unpauses it once the state is Game
            // again.
            CustomUnitySingleton<PlayerCar>.Instance.GetComponent<EVP.RigidbodyPause>().pause = true;
            CustomUnitySingleton<PlayerCar>.Instance.GetComponent<AudioSource>().Play();
            CustomUnitySingleton<LevelContainer>.Instance.currentLevel.currentSpotIndex--;
            CustomUnitySingleton<PlayerCar>.Instance.transform.position = CustomUnitySingleton<LevelContainer>.Instance.currentLevel.currentSpot.transform.position;
            // After the decrement, index + 1 is the spot that was current at the crash, so the car
            // faces the spot it was heading for.
            CustomUnitySingleton<PlayerCar>.Instance.transform.LookAt(CustomUnitySingleton<LevelContainer>.Instance.currentLevel.parkingSpotArray[CustomUnitySingleton<LevelContainer>.Instance.currentLevel.currentSpotIndex + 1].transform);
            hitContinuePanel.SetActive(false);
        }
		// Every continue refills health and marks the run as continued, then puts the HUD back as
		// the base panel.
		health = DataManager.Instance.maxHealth;

		hasGameContinued = true;
        currentState = ParkingState.Game;
        CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(hudPanel, null);
    }
    /// <summary>
    /// The grade is saved from levelTime as it stands at this call, before the state becomes End.
    /// </summary>
    public void winGame()
    {
        DataManager.Instance.levelComplete(finalStars);
        currentState = ParkingState.End;

        CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(null, delegate { Utils.playTween(completePanel, true, (a) => {
                CustomUnitySingleton<PlayerCar>.Instance.GetComponent<EVP.RigidbodyPause>().pause = true;
            }, true, -1f); });
    }
    /// <summary>
    /// Before reloading the Game screen, it turns off the engine particles, sets the Vertical input
    /// axis to -1 and zeroes the velocities held by the car's pause component.
    /// </summary>
    public void restartClick()
    {

        CustomUnitySingleton<PlayerCar>.Instance.engineParticlesOff();
        CrossPlatformInputManager.SetAxis("Vertical", -1);
        CustomUnitySingleton<PlayerCar>.Instance.GetComponent<EVP.RigidbodyPause>().m_angularVelocity = Vector3.zero;
        CustomUnitySingleton<PlayerCar>.Instance.GetComponent<EVP.RigidbodyPause>().m_velocity = Vector3.zero;

        CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Game, null, () => { 
			GlobalAdManager.Instance.showInterstitial(1, "game_restart");
        });

    }
    /// <summary>
    /// Advances saved progress to the next level before opening the garage.
    /// </summary>
    public void clickContinueFromWin()
    {
		DataManager.Instance.setNextLevel();
        CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Garage, null, () => { GlobalAdManager.Instance.showInterstitial(0, "game_continue"); });

    }
    /// <summary>
    /// Each navigation button resets the state to Init, so Update stops counting time and running
    /// level logic while the screen changes.
    /// </summary>
    public void levelClick()
    {
		currentState = ParkingState.Init;
        CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Titlescreen, CustomUnitySingleton<UserInterface>.Instance.levelSelect, () => { GlobalAdManager.Instance.showInterstitial(0, "game_to_level"); });
    }
	public void menuClick()
	{
		currentState = ParkingState.Init;
		CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Titlescreen, null, () => { GlobalAdManager.Instance.showInterstitial(0, "game_to_menu"); });
	}
    public void garageClick()
    {
        currentState = ParkingState.Init;
        CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Garage, null, () => { GlobalAdManager.Instance.showInterstitial(0, "game_to_garage"); });
    }
    /// <summary>
    /// Tweens the tutorial out and deactivates it when the tween ends.
    /// </summary>
    public void closeTutorial()
    {
        Utils.playTween(tutorialPanel, false, (a) => { tutorialPanel.SetActive(false); }, true, -1f);
    }
	public void hitCheckPoint()
	{

	}// End - Method
    public void HideDummyJoystick()
    {
		
    }

}
