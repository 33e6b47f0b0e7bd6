/*
 * Builds a battle scene as code. battle creates the managers, canvas screens, player, controls and
 * sounds that every mode shares. It then calls groupBattle, topDown or coverFight according to the
 * mode number it receives. The helpers character, weapon, animal and animalClips build reusable
 * pieces, and hint attaches a help trigger to a control. Objects made early are handed to later
 * components, so the order of steps matters. The Rider3rdPerson added to the player is fetched
 * again for the sound manager. topDown looks up the MainCamera that groupBattle creates, which is
 * why mode 3 runs groupBattle first.
 */
using CoverShooter;
using MalbersAnimations;
using MalbersAnimations.HAP;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scene names in the order single, group, cover fight, top-down, which follows the mode
    /// numbers used below (1 group, 2 cover fight, 3 top-down) with the single battle first.
    /// </summary>
    static readonly string[] battleScenes = { PrefsConstants.SINGLE_BATTLE_SCENE_NAME, PrefsConstants.GROUP_BATTLE_SCENE_NAME, PrefsConstants.COVER_FIGHT_SCENE_NAME, PrefsConstants.TOP_DOWN_SCENE_NAME };

    /// <summary>
    /// What every battle mode shares (level layouts, screens, timer, objective, hints, waves, controls,
    /// appreciation, sounds), then the parts of the mode: 1 group battle, 2 cover fight, 3 top-down.
    /// </summary>
    static void battle(int mode)
    {
        // The mode is stored under SELECTED_MODE before any manager is created, so any component
        // that reads this preference during setup finds this battle's mode.
        PlayerPrefs.SetInt(PrefsConstants.SELECTED_MODE, mode);
        soundsManager();
        make("LocalizationManager").AddComponent<LocalizationManager>();
        GameDifficultyManager difficulty = make("GameDifficultyManager").AddComponent<GameDifficultyManager>();
        // One entry for each DifficultyLevel from 0 to 2. Each step up adds one enemy and one
        // animal per chunk and removes one grenade: level 0 has 2 enemies, 1 animal and 3
        // grenades; level 2 has 4, 3 and 1.
        difficulty.gameDifficultyProperties = new GameDifficultyProperties[3];
        for (int i = 0; i < 3; i++)
        {
            difficulty.gameDifficultyProperties[i] = new GameDifficultyProperties { difficultyLevel = (DifficultyLevel)i, enemiesCountInSingleChunk = 2 + i, animalsCountInSingleChunk = 1 + i, totalGrenades = 3 - i };
        }

        HelpManager help = make("HelpManager").AddComponent<HelpManager>();
        make("ObjectiveManager").AddComponent<ObjectiveManager>();
        GameObject canvas = make("Canvas");
        help.helpScreen = make("HelpScreen", canvas, false);
        help.helpText = text("HelpText", help.helpScreen);
        help.helpTextOkButton = image("HelpOkButton", help.helpScreen, false).AddComponent<Button>();

        OpponentWavesManager waves = make("OpponentWavesManager").AddComponent<OpponentWavesManager>();
        // The wave enemy and animal are deactivated straight after creation, so they stay out of
        // play and GameObject.Find no longer sees them; the manager only keeps references to them.
        waves.enemy = character("Enemy", "Enemy", mode);
        waves.enemy.SetActive(false);
        waves.animal = animal("Animal", AnimalTypeEnum.Wolf);
        waves.animal.SetActive(false);
        waves.spawnPoints = new[] { make("SpawnPoint1").transform, make("SpawnPoint2").transform };
        // Only the second spawn point is moved; the first keeps the position it was made with.
        waves.spawnPoints[1].position = new Vector3(30, 0, 30);

        GameController game = make("GameController").AddComponent<GameController>();
        game.levelInfo = new LevelInfo[10];
        // Level i uses difficulty i % 3 and allows 60 + 10·i seconds. It puts the player at x =
        // 10·i facing 9·i degrees, with the partner two units further along x. For i = 4 that
        // gives difficulty 1, 100 seconds, a start at (40,0,0) facing 36°, and the partner at
        // (42,0,0).
        for (int i = 0; i < 10; i++)
        {
            GameObject layout = make("Layout" + i);
            // Each layout owns a Bonus child listed for enabling and a Wall child listed for
            // disabling.
            game.levelInfo[i] = new LevelInfo
            {
                parentLevel = layout,
                playerStartingPosition = make("Start" + i, layout).transform,
                playerPartnerPosition = make("PartnerStart" + i, layout).transform,
                difficultyLevel = (DifficultyLevel)(i % 3),
                timeToCompleteLevel = 60 + 10 * i,
                objectsToEnable = new[] { make("Bonus" + i, layout, false) },
                objectsToDisable = new[] { make("Wall" + i, layout) },
            };
            game.levelInfo[i].playerStartingPosition.position = new Vector3(10 * i, 0, 0);
            game.levelInfo[i].playerStartingPosition.eulerAngles = new Vector3(0, 9 * i, 0);
            game.levelInfo[i].playerPartnerPosition.position = new Vector3(10 * i + 2, 0, 0);
        }
        game.objectiveScreen = make("ObjectiveScreen", canvas, false);
        game.objectiveText = text("ObjectiveText", game.objectiveScreen, "Kill the enemies and animals before the time runs out.");
        button("ObjectiveOkButton", game.objectiveScreen, game.objectiveScreenOkButton);
        game.gameCompleteScreen = make("GameCompleteScreen", canvas, false);
        game.gameFailedScreen = make("GameFailedScreen", canvas, false);
        game.levelFailedDescription = text("LevelFailedDescription", game.gameFailedScreen);
        game.loadingImage = image("LoadingImage", canvas, false);

        Timer timer = make("Timer").AddComponent<Timer>();
        timer.timerText = text("TimerText", canvas);

        // The player is a full battle character and also gets Rider3rdPerson, which the sound
        // manager fetches back near the end of this method.
        GameObject player = character("Player", "Player", mode);
        game.player = player;
        player.AddComponent<Rider3rdPerson>();
        // The hit and death states carry AnimalSoundPlayer behaviours flagged isPlayerAnimator
        // with the Damaged and Death sound types, matching the playerSoundClips given to
        // AnimalSoundManager below; idle carries none.
        RuntimeAnimatorController playerStates = new RuntimeAnimatorController { name = "PlayerStates" };
        playerStates.states["idle"] = new StateMachineBehaviour[0];
        playerStates.states["hit"] = new[] { new AnimalSoundPlayer { isPlayerAnimator = true, animalSoundType = ANIMAL_SOUND_TYPE.Damaged } };
        playerStates.states["death"] = new[] { new AnimalSoundPlayer { isPlayerAnimator = true, animalSoundType = ANIMAL_SOUND_TYPE.Death } };
        player.AddComponent<Animator>().runtimeAnimatorController = playerStates;

        WeaponHandler weapons = make("WeaponHandler").AddComponent<WeaponHandler>();
        weapons.grenadeCountText = text("GrenadeCountText", canvas);

        GamePlayButtonHandler buttons = make("GamePlayButtonHandler").AddComponent<GamePlayButtonHandler>();
        buttons.player = player;
        buttons.loadingImage = game.loadingImage;
        buttons.topViewMarker = image("TopViewMarker", canvas, false);
        GameObject controls = make("Controls", canvas);
        // Every control is a child of Controls and calls a method on GamePlayButtonHandler.
        // Toggles are used for the on/off controls (crouch, run, aim, scope, fire, block, grenade)
        // and plain buttons for the others.
        GameButtons b = buttons.shootingButtons;
        b.changeGunBtn = button("ChangeGunButton", controls, buttons.changeWeapon);
        b.rollBtn = button("RollButton", controls, buttons.rollButtonPressed);
        b.crouchBtn = toggle("CrouchButton", controls, buttons.crouchButtonPressed);
        b.runBtn = toggle("RunButton", controls, buttons.runButtonPressed);
        b.jumpBtn = button("JumpButton", controls, buttons.jumpButtonPressed);
        b.aimBtn = toggle("AimButton", controls, buttons.aimButtonPressed);
        b.sniperScopeBtn = toggle("ScopeButton", controls, buttons.scopeButtonPressed, false);
        b.fireBtn = toggle("FireButton", controls, buttons.fireButtonPressed);
        b.reloadBtn = button("ReloadButton", controls, buttons.reloadGunButtonPressed);
        b.axeBlockBtn = toggle("AxeBlockButton", controls, buttons.shieldBlockButtonPressed);
        b.grenadeBtn = toggle("GrenadeButton", controls, buttons.grenadeButtonPressed);
        // Top-view fire shares fireButtonPressed with the normal fire toggle.
        b.topViewFireBtn = toggle("TopViewFireButton", controls, buttons.fireButtonPressed, false);
        // These two top-view controls get mode == 3 as their last argument, so they are made
        // differently only in the top-down battle; topDown later lists them as the objects to
        // enable for the top view.
        b.grenadeTopViewButton = toggle("GrenadeTopViewButton", controls, buttons.topViewGrenadeBtnPressed, mode == 3);
        b.topViewAimMovementJoystick = image("TopViewAimJoystick", controls, mode == 3);
        image("TopViewAimKnob", b.topViewAimMovementJoystick);
        GameObject joystick = image("MovementJoystick", controls);
        image("MovementKnob", joystick);
        // MoveHelp is a plain child of the joystick that holds the help area image; the movement
        // hint below is attached to it with a BeginDrag trigger.
        GameObject moveHelp = make("MoveHelp", joystick);
        image("MoveHelpArea", moveHelp);
        GameObject swipeHint = image("SwipeHint", controls);
        // The swipe hint keeps its object active but hides its image, so the Drag-triggered
        // grenade hint on it can still fire while nothing is drawn; Host's show prints no [image]
        // for it.
        swipeHint.GetComponent<Image>().enabled = false;
        // Each hint attaches ShowHelpOnEnable with a trigger type, priority and help key. The
        // returned component lets the grenade hint turn on autoEnable and the fire hint add a
        // follow-up key.
        hint(b.changeGunBtn, TriggerTypes.ExtraOkButton, PriorityManager.HelpPanel, "help_change_weapon");
        hint(swipeHint, TriggerTypes.Drag, PriorityManager.Keyholderanimation, "help_grenade").helpObject.autoEnable = true;
        hint(moveHelp, TriggerTypes.BeginDrag, PriorityManager.Hints, "help_move");
        hint(b.fireBtn, TriggerTypes.click, PriorityManager.ControlsHelp, "help_fire").helpObject.moreHelp = "help_fire_hold";

        // Pause and resume go to GameController, while restart and main menu go through
        // GamePlayButtonHandler.
        button("PauseButton", controls, game.pauseButtonPressed);
        game.pauseScreen = make("PauseScreen", canvas, false);
        button("ResumeButton", game.pauseScreen, game.resumeButtonPressed);
        button("RestartButton", game.pauseScreen, buttons.restartButtonPressed);
        button("MainMenuButton", game.pauseScreen, buttons.backToMainMenu);

        AppreciationHandler appreciation = make("AppreciationHandler").AddComponent<AppreciationHandler>();
        // The appreciation text gets AnimateText and starts deactivated.
        appreciation.appreciationText = text("AppreciationText", canvas);
        appreciation.appreciationText.gameObject.AddComponent<AnimateText>();
        appreciation.appreciationText.gameObject.SetActive(false);
        appreciation.appreciationWordings = new[] { "great_shot", "awesome", "excellent" };

        // The enemy health bar pairs a weapon-name text with a table from display names to
        // WeaponNames. It follows the SniperEnemy made below, which is a live enemy at (20,0,20),
        // unlike the inactive wave template.
        EnemyWeaponDetails enemyWeapon = make("EnemyHealthBar", canvas).AddComponent<EnemyWeaponDetails>();
        enemyWeapon.WeaponName = text("EnemyWeaponName", enemyWeapon.gameObject);
        enemyWeapon.weaponOriginalName = new[]
        {
            new EnemyWeaponDetails.WeaponOriginalNames { weaponOriginalName = "Desert Eagle", weaponNamesEnum = WeaponNames.Pistol },
            new EnemyWeaponDetails.WeaponOriginalNames { weaponOriginalName = "Barrett M82", weaponNamesEnum = WeaponNames.Sniper },
        };
        GameObject enemy = character("SniperEnemy", "Enemy", mode);
        enemy.transform.position = new Vector3(20, 0, 20);
        enemyWeapon.gameObject.AddComponent<HealthBar>().Target = enemy;

        AnimalSoundManager animalSounds = make("AnimalSoundManager").AddComponent<AnimalSoundManager>();
        // Clip sets are made for Wolf and Bear, each clip named from its type, e.g. WolfAttack,
        // WolfHit, WolfDeath.
        animalSounds.animalSoundClipsArray = new[] { animalClips(AnimalTypeEnum.Wolf), animalClips(AnimalTypeEnum.Bear) };
        animalSounds.playerSoundClips = new PlayerSoundClips { hitSound = new AudioClip { name = "PlayerHit" }, deathSound = new AudioClip { name = "PlayerDeath" } };
        // This depends on the Rider3rdPerson added to the player earlier; GetComponent would find
        // none if that step came after this one.
        animalSounds.player = player.GetComponent<Rider3rdPerson>();
        // Two animals that stay active, unlike the wave animal.
        animal("Wolf", AnimalTypeEnum.Wolf);
        animal("Tiger", AnimalTypeEnum.Tiger);

        // Mode 0 gets only the shared parts. Mode 3 runs groupBattle before topDown because
        // topDown finds the MainCamera that groupBattle creates. Mode 2 builds no MainCamera.
        if (mode == 1 || mode == 3) groupBattle(player, mode, canvas);
        if (mode == 3) topDown(controls, buttons);
        if (mode == 2) coverFight(player, joystick, b);
    }

    /// <summary>
    /// The partners with their portraits and selectors, the character switcher on the main camera and
    /// the minimap.
    /// </summary>
    static void groupBattle(GameObject player, int mode, GameObject canvas)
    {
        // The main camera carries the CharacterSwitcher, and topDown's GameObject.Find looks it up
        // by this name.
        GameObject camera = make("MainCamera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        CharacterSwitcher switcher = camera.AddComponent<CharacterSwitcher>();
        GroupBattleHandler group = make("GroupBattleHandler").AddComponent<GroupBattleHandler>();
        group.characterSwitcher = switcher;
        group.originalPlayer = player;
        group.partnerObjects = new PartnerObjects[3];
        group.characterImagesAnimator = new Animator[4];
        switcher.Characters = new Actor[4];
        // Slot 0 is the existing player, and slots 1 to 3 are new PlayerFriends characters named
        // Partner0 to Partner2. Each slot is placed 50 units further along x (Partner1 at x =
        // 100), and the player itself is moved to the origin.
        for (int i = 0; i < 4; i++)
        {
            // The local variable is named character, so the helper method has to be reached as
            // Scenes.character.
            GameObject character = i == 0 ? player : Scenes.character("Partner" + (i - 1), "PlayerFriends", mode);
            character.transform.position = new Vector3(50 * i, 0, 0);
            switcher.Characters[i] = character.GetComponent<Actor>();
            GameObject portrait = image(character.name + "Portrait", canvas);
            // Portrait animators use the same index i as the switcher's Characters, and each
            // selector stores i, so its selection button picks that character.
            group.characterImagesAnimator[i] = portrait.AddComponent<Animator>();
            CharacterSelector selector = make(character.name + "Selector", portrait).AddComponent<CharacterSelector>();
            selector.Switcher = switcher;
            selector.Index = i;
            GameObject selectionButton = button("Select" + character.name, canvas, selector.Select);
            // Partners fill partnerObjects shifted down by one (slot 1 goes to entry 0) and equip
            // the first inventory entry, which is the pistol from character.
            if (i > 0)
            {
                group.partnerObjects[i - 1] = new PartnerObjects { partnerObject = character, partnerSelectionButton = selectionButton };
                character.GetComponent<CharacterMotor>().Weapon = character.GetComponent<CharacterInventory>().Weapons[0];
            }
        }
        // characterChanged runs on every switch made through the switcher.
        switcher.Switched.AddListener(group.characterChanged);
        group.mapCanvasController = make("Minimap", canvas).AddComponent<MapCanvasController>();
        group.markerSize = 12;
        group.opponentMapSprite = new Sprite { name = "OpponentMarker" };
    }

    /// <summary>
    /// The camera rig of the top-down battle: the views' objects, touch pad, marker and switch button.
    /// </summary>
    static void topDown(GameObject controls, GamePlayButtonHandler buttons)
    {
        CameraSwitcher cameras = make("CameraSwitcher").AddComponent<CameraSwitcher>();
        // Needs the MainCamera made by groupBattle to exist and be active, since GameObject.Find
        // returns only active objects.
        cameras.mainCamera = GameObject.Find("MainCamera");
        cameras.mainCamera.AddComponent<ThirdPersonCamera>();
        cameras.mainCamera.AddComponent<Crosshair>();
        cameras.mainCamera.AddComponent<TopDownCamera>();
        // These lists tell the switcher which controls belong to each view: the aim joystick and
        // top-view grenade for the top view, and the normal grenade toggle for third person.
        cameras.objectsToEnableForTopView = new[] { buttons.shootingButtons.topViewAimMovementJoystick, buttons.shootingButtons.grenadeTopViewButton };
        cameras.objectsToEnableForThirdPersonView = new[] { buttons.shootingButtons.grenadeBtn };
        cameras.touchPad = image("TouchPad", controls);
        // The marker is the TopViewMarker image built in battle, shared with
        // GamePlayButtonHandler.
        cameras.topViewmarker = buttons.topViewMarker;
        button("SwitchCameraButton", controls, cameras.switchCamera);
    }

    /// <summary>
    /// Two cover-fight levels of four player covers each (the second cover two units from the start, the
    /// third six beyond it), their hurdles and enemy spawn points, and an environment with covers.
    /// </summary>
    static void coverFight(GameObject player, GameObject joystick, GameButtons b)
    {
        // The AI components are added to the player switched off, and nothing in this method turns
        // them on.
        player.AddComponent<FighterBrain>().enabled = false;
        player.AddComponent<AIMovement>().enabled = false;
        player.AddComponent<AICover>().enabled = false;
        CoverFightHandler covers = make("CoverFightHandler").AddComponent<CoverFightHandler>();
        covers.player = player;
        covers.movementJoystick = joystick;
        // The run toggle is listed among the controls disabled for the cover fight.
        covers.objectsToDisableForCoverFight = new[] { b.runBtn };
        GameObject environment = make("Environment");
        make("EnvironmentCover1", environment).AddComponent<Cover>();
        make("EnvironmentCover2", environment).AddComponent<Cover>();
        // The environment's two covers are shared by both levels.
        covers.environmentWithCovers = new[] { environment };
        covers.coverFightLevelInfo = new CoverFightHandler.CoverFightLevelInfoExtended[2];
        for (int l = 0; l < 2; l++)
        {
            // Each level's hurdle is a root object made with false as its last argument. It holds
            // one cover of its own and is listed as that level's hurdle.
            GameObject hurdle = make("Hurdle" + l, null, false);
            make("HurdleCover" + l, hurdle).AddComponent<Cover>();
            CoverFightHandler.PlayerCoverSetting[] settings = new CoverFightHandler.PlayerCoverSetting[4];
            for (int c = 0; c < 4; c++)
            {
                // Ids read level_cover: level 1, cover 2 gives CoverTrigger1_2, CoverPosition1_2
                // and EnemyCover1_2.
                string id = l + "_" + c;
                settings[c].coverTrigger = make("CoverTrigger" + id);
                settings[c].coverStandingPosition = make("CoverPosition" + id).transform;
                // Cover c stands at z = 2·c², giving 0, 2, 8 and 18, with x = 10·l; level 1 cover
                // 3 is at (10,0,18).
                settings[c].coverStandingPosition.position = new Vector3(10 * l, 0, c * c * 2);
                settings[c].opponentsCoverEnable = new[] { make("EnemyCover" + id).AddComponent<Cover>().gameObject };
                // Each cover enables its own new enemy cover and disables the one enabled for
                // cover c − 1, while cover 0 disables nothing. This reads settings[c − 1], so the
                // loop must run in ascending order.
                settings[c].opponentsCoverDisable = c == 0 ? new GameObject[0] : settings[c - 1].opponentsCoverEnable;
            }
            covers.coverFightLevelInfo[l].playerCoverSetting = settings;
            // Two enemy points per level; the second is moved to (10·l, 0, 40) and the first keeps
            // its position.
            covers.coverFightLevelInfo[l].EnemyInstanstiatingPoint = new[] { make("EnemyPoint" + l + "_0").transform, make("EnemyPoint" + l + "_1").transform };
            covers.coverFightLevelInfo[l].EnemyInstanstiatingPoint[1].position = new Vector3(10 * l, 0, 40);
            covers.coverFightLevelInfo[l].hurdlesObjects = new[] { hurdle };
        }
    }

    /// <summary>
    /// Adds one ShowHelpOnEnable to the control, sets its trigger, priority and help key, and
    /// returns it so callers can adjust helpObject further.
    /// </summary>
    static ShowHelpOnEnable hint(GameObject control, TriggerTypes trigger, PriorityManager priority, string key)
    {
        ShowHelpOnEnable help = control.AddComponent<ShowHelpOnEnable>();
        help.helpObject.triggerTypes = trigger;
        help.helpObject.priority = priority;
        help.helpObject.helpKey = key;
        return help;
    }

    /// <summary>
    /// A character with its controller, its input (top-down in the top-down battle), inventory (a
    /// direct-fire pistol, an aim-required sniper with a scope and an axe), health and Actor.
    /// </summary>
    static GameObject character(string name, string tag, int mode)
    {
        // Every battle character is built the same way except for input: TopDownInput in mode 3
        // and ThirdPersonInput otherwise. The inventory order of pistol, sniper and axe matters
        // because groupBattle equips Weapons[0].
        GameObject c = make(name);
        c.tag = tag;
        c.AddComponent<CharacterMotor>();
        c.AddComponent<ThirdPersonController>();
        if (mode != 3) c.AddComponent<ThirdPersonInput>();
        else c.AddComponent<TopDownInput>();
        c.AddComponent<CharacterInventory>().Weapons = new[]
        {
            weapon(c, WeaponNames.Pistol, WeaponType.Pistol, true, false),
            weapon(c, WeaponNames.Sniper, WeaponType.Sniper, false, true),
            weapon(c, WeaponNames.Axe, null, false, false),
        };
        c.AddComponent<CharacterHealth>();
        c.AddComponent<Actor>();
        return c;
    }

    /// <summary>
    /// Each weapon is a child of its owner, named owner plus weapon, e.g. PlayerSniper. A null gun
    /// type makes a blade, with no Gun component and neither crouching nor jumping allowed.
    /// Otherwise the weapon gets a Gun of that type with the given scope flag.
    /// </summary>
    static WeaponDescription weapon(GameObject owner, WeaponNames weaponName, WeaponType? gunType, bool directFire, bool scope)
    {
        GameObject item = make(owner.name + weaponName, owner);
        WeaponProperties properties = item.AddComponent<WeaponProperties>();
        properties.isDirectFireWihoutAim = directFire;
        if (gunType == null)
        {
            properties.weaponType = WeaponProperties.WEAPONTYPE.BLADE;
            properties.isAllowedToCrouch = properties.isAllowedToJump = false;
        }
        else
        {
            Gun gun = item.AddComponent<Gun>();
            gun.Type = gunType.Value;
            gun.HasScope = scope;
        }
        return new WeaponDescription { RightItem = item, weaponNames = weaponName };
    }

    /// <summary>
    /// Animals get an Animal component of the given type and an animator whose attack, hit and
    /// death states carry AnimalSoundPlayer behaviours without the player flag.
    /// </summary>
    static GameObject animal(string name, AnimalTypeEnum type)
    {
        GameObject a = make(name);
        a.AddComponent<Animal>().animalType = type;
        RuntimeAnimatorController states = new RuntimeAnimatorController { name = "AnimalStates" };
        states.states["idle"] = new StateMachineBehaviour[0];
        states.states["attack"] = new[] { new AnimalSoundPlayer { animalSoundType = ANIMAL_SOUND_TYPE.Attack } };
        states.states["hit"] = new[] { new AnimalSoundPlayer { animalSoundType = ANIMAL_SOUND_TYPE.Damaged } };
        states.states["death"] = new[] { new AnimalSoundPlayer { animalSoundType = ANIMAL_SOUND_TYPE.Death } };
        a.AddComponent<Animator>().runtimeAnimatorController = states;
        return a;
    }

    static AnimalSoundClips animalClips(AnimalTypeEnum type)
    {
        return new AnimalSoundClips
        {
            animalType = type,
            attackSound = new AudioClip { name = type + "Attack" },
            hitSound = new AudioClip { name = type + "Hit" },
            deathSound = new AudioClip { name = type + "Death" },
        };
    }
}
