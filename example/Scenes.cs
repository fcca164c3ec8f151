/*
 * Builds the game's scenes in code. Register maps each scene name to a builder, and loading that
 * name runs it. GameScene creates the manager singletons, the world (levels, maps and the player
 * car), and then the UI screens and panels. Most screens and panels are built inactive. The
 * builder hands out panel, label and button references to the UserInterface, Garage, LevelSelect
 * and GameHud fields, and adds click listeners where the handler is known here. Every object comes
 * from New or Add, which parent it and set its active state before any component is added.
 */
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes, built in code the way the scene files would hold them. Buttons that the
/// game's code does not wire itself are wired here to the handlers they call.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Used for both the garage's car images and the player car's skins, so those two arrays always
    /// have the same length.
    /// </summary>
    const int CARS = 14;

    public static void Register()
    {
        // The keys are the names SceneManager.LoadScene takes, so Register must run before the
        // first load, as Program.Main does.
        Player.scenes["Preloader"] = Preloader;
        Player.scenes["GameScene"] = GameScene;
    }

    static void Preloader()
    {
        Preloader1 preloader = Add<Preloader1>("Preloader", null);
        preloader.logo = Add<Image>("Logo", preloader.transform).gameObject;
    }

    static void GameScene()
    {
        // These singletons set Instance in their Awake, which runs as AddComponent returns, so
        // later code can reach them through Instance.
        GameObject managers = New("Managers", null);
        managers.AddComponent<DataManager>();
        managers.AddComponent<LocalDataManager>();
        UserInterface ui = managers.AddComponent<UserInterface>();

        Transform world = New("World", null).transform;
        world.gameObject.AddComponent<GameController>();
        // GameContainer is inactive, so the levels and the car under it are not active in the
        // hierarchy until it is shown; Program.Show prints the car only then.
        GameObject gameContainer = New("GameContainer", world, false);
        LevelContainer levels = Add<LevelContainer>("LevelContainer", gameContainer.transform);
        levels.mapObjects = Enumerable.Range(1, DataManager.PACKS_COUNT).Select(pack => New("Map" + pack, levels.transform)).ToArray();
        // A level's index is its normal index, pack * LEVELS_IN_PACK + level: 30 levels, 0 to 29.
        // For example, normal 13 becomes Mission14 on map index 13 / 10 = 1 (Map2).
        levels.levelArray = Enumerable.Range(0, DataManager.PACKS_COUNT * DataManager.LEVELS_IN_PACK).Select(normal => Level(normal, levels)).ToArray();
        Car(gameContainer.transform);
        GameObject garageWorld = New("GarageWorld", world, false);

        Transform uiRoot = New("UI", null).transform;
        CurrencyPanel currency = Add<CurrencyPanel>("Diamonds", uiRoot);
        currency.coinsLabel = currency.gameObject.AddComponent<Text>();

        // TitleScreen is the only screen built active; GarageScreen and GameScreen start hidden.
        Transform title = New("TitleScreen", uiRoot).transform;
        LevelSelect levelSelect = LevelSelectPanel(title);
        // goToPanel closes whatever panel was open, then opens level select over the title.
        Button("Start", title, () => ui.goToPanel(levelSelect.gameObject));

        Garage garage = Add<Garage>("GarageScreen", uiRoot, false);
        garage.garageObject = garageWorld;
        garage.carsArray = Enumerable.Range(1, CARS).Select(car => Add<Image>("Car" + car, garageWorld.transform).gameObject).ToArray();
        garage.menuPanel = New("GarageMenu", garage.transform);
        Transform menu = garage.menuPanel.transform;
        // A null handler adds no listener, so these four buttons do nothing on click until other
        // code wires them.
        garage.leftButton = Button("Left", menu, null).gameObject;
        garage.rightButton = Button("Right", menu, null).gameObject;
        garage.buyButton = Button("Buy", menu, null).gameObject;
        garage.buyLabel = Add<Text>("BuyLabel", garage.buyButton.transform);
        garage.playButton = Button("Play", menu, null).gameObject;
        garage.lockedCarPanel = Add<Image>("LockedCar", menu).gameObject;

        GameObject pausePanel = Add<PausePanel>("PausePanel", uiRoot, false).gameObject;
        // Resume and Close both call setPanelEnabled, which closes whichever panel is open, so
        // they work only while their own panel is the opened one.
        Button("Resume", pausePanel.transform, ui.setPanelEnabled);
        ui.storePanel = New("Store", uiRoot, false);
        Button("Close", ui.storePanel.transform, ui.setPanelEnabled);

        GameHud hud = GameScreen(uiRoot, gameContainer, () => ui.goToPanel(pausePanel));
        // changeScreen indexes this array by (int)ScreenName, so the order must stay Titlescreen,
        // Garage, Game.
        ui.screens = new[] { title.gameObject, garage.gameObject, hud.gameObject };
        ui.levelSelect = levelSelect.gameObject;
    }

    static LevelSelect LevelSelectPanel(Transform title)
    {
        LevelSelect levelSelect = Add<LevelSelect>("LevelSelect", title, false);
        levelSelect.packsObject = New("Packs", levelSelect.transform);
        // Pack buttons go in order Pack1 to Pack3, so element i is pack i.
        levelSelect.packsTable = levelSelect.packsObject.AddComponent<UIDynamicTable>();
        for (int pack = 1; pack <= DataManager.PACKS_COUNT; pack++)
        {
            PackButton button = Add<PackButton>("Pack" + pack, levelSelect.packsObject.transform);
            button.gameObject.AddComponent<Button>();
            button.title = button.gameObject.AddComponent<Text>();
            button.locked = new[] { Add<Image>("Pack" + pack + "Lock", button.transform).gameObject };
            // An empty array rather than null, because Utils.SetActive loops over it and would
            // throw on null.
            button.free = new GameObject[0];
            levelSelect.packsTable.elementsList.Add(button.gameObject);
        }
        levelSelect.levelsObject = New("Levels", levelSelect.transform, false);
        levelSelect.levelsTable = levelSelect.levelsObject.AddComponent<UIDynamicTable>();
        for (int level = 1; level <= DataManager.LEVELS_IN_PACK; level++)
        {
            string name = "Level" + level;
            LevelButton button = Add<LevelButton>(name, levelSelect.levelsObject.transform);
            button.gameObject.AddComponent<Button>();
            button.title = Add<Text>(name + "Number", button.transform);
            GameObject lockMark = Add<Image>(name + "Lock", button.transform).gameObject;
            button.locked = new[] { lockMark };
            button.free = new GameObject[0];
            // A child of the lock mark, so it is shown only while the lock mark is active.
            button.unlockButton = Add<Image>(name + "Unlock", lockMark.transform).gameObject;
            button.stars = Add<UIDynamicTable>(name + "Stars", button.transform);
            foreach (GameObject star in Stars(name + "Star", button.stars.transform))
            {
                // The star is its own "on" object, so setting value to false hides the star.
                CustomToggleElements toggle = star.AddComponent<CustomToggleElements>();
                toggle.onObjects = new[] { star };
                toggle.offObjects = new GameObject[0];
                button.stars.elementsList.Add(star);
            }
            levelSelect.levelsTable.elementsList.Add(button.gameObject);
        }
        // Placed under Levels, so it is shown only while the levels list is open.
        Button("Back", levelSelect.levelsObject.transform, levelSelect.backToPanels);
        return levelSelect;
    }

    static GameHud GameScreen(Transform uiRoot, GameObject gameContainer, UnityAction openPause)
    {
        GameHud hud = Add<GameHud>("GameScreen", uiRoot, false);
        hud.gameContainer = gameContainer;
        hud.hudPanel = New("Hud", hud.transform);
        Transform hudPanel = hud.hudPanel.transform;
        hud.timeLabel = Add<Text>("Time", hudPanel);
        hud.starsObjects = Stars("HudStar", hudPanel);
        MinimapPanel minimap = Add<MinimapPanel>("Minimap", hudPanel);
        UIWidget widget = minimap.gameObject.AddComponent<UIWidget>();
        // Gives the minimap a 200 by 200 size; ratioPan is set to 1.
        widget.width = widget.height = 200;
        minimap.ratioPan = 1f;
        minimap.mapSprite = Add<Image>("Map", minimap.transform).transform;
        minimap.borderSprite = Add<Image>("Border", minimap.transform).transform;
        // Icon order is parking first, then checkpoint.
        minimap.icons = new[] { Add<Image>("ParkingIcon", minimap.transform).transform, Add<Image>("CheckpointIcon", minimap.transform).transform };
        Button("Go", hudPanel, hud.startGame);
        Button("Pause", hudPanel, openPause);

        hud.tutorialPanel = Add<Image>("Tutorial", hud.transform, false).gameObject;
        Button("CloseTutorial", hud.tutorialPanel.transform, hud.closeTutorial);

        FailPanel fail = Add<FailPanel>("Fail", hud.transform, false);
        fail.titleLabel = Add<Text>("FailTitle", fail.transform);
        fail.levelLabel = Add<Text>("FailLevel", fail.transform);
        fail.timeTargetLabel = Add<Text>("FailTarget", fail.transform);
        // Fail and Complete each get the same four buttons, so every name appears twice.
        // Program.Run's press takes the first active match, so only the visible panel's buttons
        // can be reached.
        AfterLevelButtons(fail.transform, hud);
        hud.failPanel = fail.gameObject;

        CompletePanel complete = Add<CompletePanel>("Complete", hud.transform, false);
        complete.levelLabel = Add<Text>("Mission", complete.transform);
        complete.timeTargetLabel = Add<Text>("TargetTime", complete.transform);
        complete.timeMissionLabel = Add<Text>("MissionTime", complete.transform);
        complete.tweenStars = Stars("WinStar", complete.transform);
        complete.continueButton = Button("Next", complete.transform, hud.clickContinueFromWin).gameObject;
        AfterLevelButtons(complete.transform, hud);
        hud.completePanel = complete.gameObject;

        HitContinuePanel hit = Add<HitContinuePanel>("HitContinue", hud.transform, false);
        hit.titleLabel = Add<Text>("HitTitle", hit.transform);
        Button("ContinueFor1", hit.transform, hud.clickContinueFor1);
        hit.adsButton = Button("ContinueFree", hit.transform, hud.clickContinueForFree).gameObject;
        Button("Abandon", hit.transform, hud.clickAbandonLevel);
        hud.hitContinuePanel = hit.gameObject;

        // Built inactive under the HUD.
        hud.alertColiders = New("AlertColliders", hud.transform, false);
        return hud;
    }

    static void AfterLevelButtons(Transform panel, GameHud hud)
    {
        Button("Restart", panel, hud.restartClick);
        Button("Levels", panel, hud.levelClick);
        Button("Menu", panel, hud.menuClick);
        Button("Garage", panel, hud.garageClick);
    }

    /// <summary>A level of the pack's map: a start at the origin, two checkpoints, then the parking place.</summary>
    static LevelClass Level(int normal, LevelContainer container)
    {
        LevelClass level = Add<LevelClass>("Mission" + (normal + 1), container.transform);
        // Ten levels share each map: integer division of the normal index by LEVELS_IN_PACK picks
        // the pack's map.
        level.mapObject = container.mapObjects[normal / DataManager.LEVELS_IN_PACK];
        // Every level gets the same three times, 30, 60 and 90.
        level.timeLevel = new float[] { 30f, 60f, 90f };
        // StartPoint keeps a zero local position, and its parents sit at the origin, so the start
        // is at world (0, 0, 0).
        level.startPoint = New("StartPoint", level.transform);
        // Order matters: two checkpoints, then the parking place last. The path runs (0, 100),
        // then (100, 100), then (100, 200).
        level.parkingSpotArray = new[]
        {
            Spot("CheckPoint1", level.transform, 0f, 100f, ParkingSpot.ParkingSpotType.CheckPoint),
            Spot("CheckPoint2", level.transform, 100f, 100f, ParkingSpot.ParkingSpotType.CheckPoint),
            Spot("ParkingPlace", level.transform, 100f, 200f, ParkingSpot.ParkingSpotType.ParkingPlace)
        };
        return level;
    }

    static ParkingSpot Spot(string name, Transform level, float x, float z, ParkingSpot.ParkingSpotType type)
    {
        ParkingSpot spot = Add<ParkingSpot>(name, level);
        // Set after parenting, so the spot lands at world (x, 0, z) wherever the level object
        // sits.
        spot.transform.position = new Vector3(x, 0f, z);
        spot.type = type;
        return spot;
    }

    static void Car(Transform gameContainer)
    {
        // PlayerCar's Awake runs here, before skins, exhaust and wheels are assigned below, so
        // only its Start sees them.
        PlayerCar car = Add<PlayerCar>("PlayerCar", gameContainer);
        car.gameObject.AddComponent<Rigidbody>();
        car.gameObject.AddComponent<RigidbodyPause>();
        car.gameObject.AddComponent<AeroplaneController>();
        car.gameObject.AddComponent<AudioSource>();
        car.cars = Enumerable.Range(1, CARS).Select(skin => Add<CarSkinElement>("Skin" + skin, car.transform)).ToArray();
        // Two exhaust emitters, left then right.
        car.engineParticles = new[] { Add<EllipsoidParticleEmitter>("ExhaustLeft", car.transform).gameObject, Add<EllipsoidParticleEmitter>("ExhaustRight", car.transform).gameObject };
        car.FWheel = Add<Animation>("FWheel", car.transform).gameObject;
        car.BLWheel = Add<Animation>("BLWheel", car.transform).gameObject;
        car.BRWheel = Add<Animation>("BRWheel", car.transform).gameObject;
    }

    static GameObject[] Stars(string name, Transform parent)
    {
        // Always three stars, named name1 to name3.
        return Enumerable.Range(1, 3).Select(star => Add<Image>(name + star, parent).gameObject).ToArray();
    }

    static Button Button(string name, Transform parent, UnityAction onClick)
    {
        Button button = Add<Button>(name, parent);
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Awake runs inside AddComponent, so fields the caller sets on the returned component are
    /// still unset during Awake.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component, new()
    {
        return New(name, parent, active).AddComponent<T>();
    }

    static GameObject New(string name, Transform parent, bool active = true)
    {
        GameObject obj = new GameObject(name);
        // A null parent leaves the object at the root; Player.Load destroys root objects when the
        // next scene loads.
        obj.transform.SetParent(parent);
        obj.SetActive(active);
        return obj;
    }
}
