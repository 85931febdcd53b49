// The host's part: the three scenes the scripts name, built in code in place of Unity's scene files,
// with the tags, inspector values and control wiring the scripts expect. Missing art and sound are
// blank placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// This is the event system of the scene being built. Build creates it before calling any scene
    /// method, because the controllers built there copy it into their eventSystem fields.
    /// </summary>
    static EventSystem events;

    /// <summary>The sliders whose pointer down and up run a script's methods, as an event trigger would.</summary>
    public static readonly Dictionary<GameObject, (System.Action press, System.Action release)> dragHandlers =
        new Dictionary<GameObject, (System.Action, System.Action)>();

    /// <summary>
    /// Host installs this as the scene builder. Every scene gets a fresh PlayerData and EventSystem
    /// first, and a name other than the three listed builds only those two objects.
    /// </summary>
    public static void Build(string scene)
    {
        // The previous scene's sliders are gone, so their drag handlers are dropped before new
        // ones are registered.
        dragHandlers.Clear();
        // The PlayerData tag matters because GameController.Awake finds this object by that tag.
        Make("PlayerData", null, "PlayerData").AddComponent<PlayerData>();
        events = Make("EventSystem").AddComponent<EventSystem>();
        if (scene == "start_menu") StartMenu();
        else if (scene == "main") MainScene();
        else if (scene == "credits") Credits();
    }

    static void StartMenu()
    {
        // A Settings object is made only when none with its tag exists, and DontDestroyOnLoad
        // keeps it across loads, so returning to the menu does not add a second one.
        if (!GameObject.FindGameObjectWithTag("Settings")) Object.DontDestroyOnLoad(Make("Settings", null, "Settings").AddComponent<Settings>());
        Canvas menu = MakeCanvas("MenuCanvas", true);
        // Both controllers start as null because the button lambdas capture these variables and
        // read them only when clicked. By then, the assignments below have filled them in.
        CheevosController cheevos = null;
        OptionsController options = null;
        MakeButton("Play", menu.transform, () => SceneManager.LoadScene("main"));
        Button achievements = MakeButton("Achievements", menu.transform, () => cheevos.open(menu));
        Button optionsButton = MakeButton("Options", menu.transform, () => options.open(menu));
        MakeButton("Credits", menu.transform, () => SceneManager.LoadScene("credits"));
        // These run after the buttons exist because each controller is handed the menu button it
        // came from.
        cheevos = Achievements(achievements.gameObject);
        options = Options(optionsButton.gameObject);
        Music("menu");
        BackgroundSpawner spawner = Make("Spawner").AddComponent<BackgroundSpawner>();
        // The prefab is left inactive, so it stays a template rather than a croissant in the
        // scene, and GameObject.Find cannot reach it.
        spawner.croissantPrefab = Pastry("CroissantPrefab");
        spawner.croissantPrefab.SetActive(false);
    }

    static CheevosController Achievements(GameObject cheevosButton)
    {
        // The canvas starts hidden. The menu's Achievements button calls open with the menu canvas
        // to show it.
        Canvas canvas = MakeCanvas("AchievementsCanvas", false);
        CheevosController cheevos = canvas.gameObject.AddComponent<CheevosController>();
        cheevos.eventSystem = events;
        cheevos.cheevosButton = cheevosButton;
        cheevos.unfinishedColour = new Color(0.5f, 0.5f, 0.5f);
        cheevos.finishedColor = new Color(1f, 0.8f, 0.2f);
        cheevos.achievementText = MakeLabel("AchievementText", canvas.transform);
        // Each achievement button shows its own description through DisplayText and starts in the
        // unfinished grey. GetComponent<Image> finds an Image because MakeButton adds one before
        // the Button.
        Button Cheevo(string name, string description)
        {
            Button button = MakeButton(name, canvas.transform, () => cheevos.DisplayText(description));
            button.GetComponent<Image>().color = cheevos.unfinishedColour;
            return button;
        }
        cheevos.viewCredits = Cheevo("ViewCredits", "Watch the credits");
        cheevos.firstLevel = Cheevo("FirstLevel", "Finish the first level");
        cheevos.fifthLevel = Cheevo("FifthLevel", "Finish the fifth level");
        cheevos.threeMinutesEndless = Cheevo("ThreeMinutesEndless", "Last three minutes in endless mode");
        cheevos.sixMinutesEndless = Cheevo("SixMinutesEndless", "Last six minutes in endless mode");
        cheevos.allLevels = Cheevo("AllLevels", "Finish every level");
        cheevos.levelZero = Cheevo("LevelZero", "Finish the bonus level");
        cheevos.eatenDino = Cheevo("EatenDino", "Eat the dinosaur");
        cheevos.eatenTrain = Cheevo("EatenTrain", "Eat the train");
        cheevos.eaten30pastries = Cheevo("Eaten30Pastries", "Eat 30 pastries");
        // The back method is passed as the click action directly, with no lambda.
        MakeButton("AchievementsBack", canvas.transform, cheevos.back);
        return cheevos;
    }

    /// <summary>
    /// This builds three hidden canvases: general, controls and gamepad, each with buttons that
    /// switch to the other two and a back button. The start menu calls it, and so does the pause
    /// menu, which gets its own controller.
    /// </summary>
    static OptionsController Options(GameObject optionsButton)
    {
        OptionsController o = Make("Options").AddComponent<OptionsController>();
        o.eventSystem = events;
        o.optionsButton = optionsButton;
        o.generalCanvas = MakeCanvas("GeneralCanvas", false);
        Transform general = o.generalCanvas.transform;
        o.switchFromGeneralButton = MakeButton("GeneralToControls", general, o.swtichToControls);
        MakeButton("GeneralToGamepad", general, o.switchToGamepad);
        MakeButton("GeneralBack", general, o.back);
        o.MasterVolumeSlider = Add<Slider>("MasterVolume", general);
        o.MasterVolumeText = MakeLabel("MasterVolumeText", general);
        o.MusicVolumeSlider = Add<Slider>("MusicVolume", general);
        o.MusicVolumeText = MakeLabel("MusicVolumeText", general);
        o.monochromeToggle = Add<Toggle>("Monochrome", general);
        o.muteToggle = Add<Toggle>("Mute", general);
        o.windowedToggle = Add<Toggle>("Windowed", general);
        // Only the windowed toggle, the two dropdowns and the deadzone slider get listeners here,
        // so setting any other toggle or slider only changes its value.
        o.windowedToggle.onValueChanged.AddListener(o.setWindowedMode);
        o.HardModeToggle = Add<Toggle>("HardMode", general);
        o.GraphicsDropdown = Add<Dropdown>("Graphics", general);
        // The indices run 0 to 2, so "set Graphics 1" passes 1 to setGraphicsQuality, and Show
        // then prints Medium.
        o.GraphicsDropdown.options = new List<Dropdown.OptionData> { new Dropdown.OptionData("Low"), new Dropdown.OptionData("Medium"), new Dropdown.OptionData("High") };
        o.GraphicsDropdown.onValueChanged.AddListener(o.setGraphicsQuality);
        // No options are given to the resolution dropdown here, so Show prints it as an empty
        // string unless its options are filled elsewhere.
        o.ResolutionDropdown = Add<Dropdown>("Resolution", general);
        o.ResolutionDropdown.onValueChanged.AddListener(o.setResolution);

        o.controlsCanvas = MakeCanvas("ControlsCanvas", false);
        Transform controls = o.controlsCanvas.transform;
        o.switchFromControlsButton = MakeButton("ControlsToGeneral", controls, o.switchToGeneral);
        MakeButton("ControlsToGamepad", controls, o.switchToGamepad);
        MakeButton("TrackpadDefaults", controls, o.trackpadDefaults);
        MakeButton("MouseDefaults", controls, o.mouseDefaults);
        MakeButton("ControlsBack", controls, o.back);
        o.MouseSensitivitySlider = Add<Slider>("MouseSensitivity", controls);
        o.MouseSensitivityText = MakeLabel("MouseSensitivityText", controls);
        o.DeadzoneSlider = Add<Slider>("Deadzone", controls);
        // The slider's new value is dropped, and DeadzoneChange is called with no argument.
        o.DeadzoneSlider.onValueChanged.AddListener(value => o.DeadzoneChange());
        // The registered pair lets Host.Set call DeadzoneSlideBegin before a value change and
        // DeadzoneSlideStop after the frame, like pointer down and up.
        dragHandlers[o.DeadzoneSlider.gameObject] = (o.DeadzoneSlideBegin, o.DeadzoneSlideStop);
        o.DeadzoneText = MakeLabel("DeadzoneText", controls);
        // The preview also gets a RectTransform and starts disabled, so Show leaves it out until
        // something enables it.
        o.DeadzoneSprite = Add<Image>("DeadzonePreview", controls);
        o.DeadzoneSprite.gameObject.AddComponent<RectTransform>();
        o.DeadzoneSprite.enabled = false;

        o.gamepadCanvas = MakeCanvas("GamepadCanvas", false);
        Transform gamepad = o.gamepadCanvas.transform;
        o.switchFromGamepadButton = MakeButton("GamepadToGeneral", gamepad, o.switchToGeneral);
        MakeButton("GamepadToControls", gamepad, o.swtichToControls);
        MakeButton("GamepadBack", gamepad, o.back);
        o.leftStick = Add<Toggle>("InvertLeftStick", gamepad);
        o.rightStick = Add<Toggle>("InvertRightStick", gamepad);
        o.LeftJoystickSensitivitySlider = Add<Slider>("LeftStickSensitivity", gamepad);
        o.LeftJoystickSensitivityText = MakeLabel("LeftStickSensitivityText", gamepad);
        o.RightJoystickSensitivitySlider = Add<Slider>("RightStickSensitivity", gamepad);
        o.RightJoystickSensitivityText = MakeLabel("RightStickSensitivityText", gamepad);
        return o;
    }

    /// <summary>
    /// The tags set here (GameController, Player, MainCamera, ObjectPosition and Pause) are the
    /// names the scripts search for.
    /// </summary>
    static void MainScene()
    {
        GameController game = Make("GameController", null, "GameController").AddComponent<GameController>();
        game.healthDecayFactor = 0.01f;
        game.croissantSpawnInterval = 3f;
        game.orderDueTime = 30f;
        GameObject player = Make("Player", null, "Player");
        player.AddComponent<PlayerController>();
        Canvas hud = MakeCanvas("Hud", true);
        GameObject crosshair = Add<Image>("Crosshair", hud.transform).gameObject;
        // The crosshair is centred once, at build time; on a 1920x1080 screen it sits at (960,
        // 540). A later resolution change does not move it here.
        crosshair.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Add<Image>("ClockIcon", hud.transform).gameObject.AddComponent<ClockIconFlash>();
        // The camera is a child of the player at eye height 1.6, so it follows the player.
        MouseLook look = Make("Camera", player.transform, "MainCamera").AddComponent<MouseLook>();
        look.transform.localPosition = new Vector3(0, 1.6f, 0);
        look.lockCursor = true;
        look.crosshairs = Blank("crosshair");
        look.joystickCrosshairs = crosshair;
        // The hold point is a child of the camera, offset right, down and forward, so a held
        // pastry moves with the view.
        Make("HoldPoint", look.transform, "ObjectPosition").transform.localPosition = new Vector3(0.3f, -0.3f, 0.8f);

        BeltController belt = Make("Belt").AddComponent<BeltController>();
        belt.speed = 2f;
        // The section template is parentless and inactive, while the list starts with one live
        // section under the belt.
        belt.conveyerSection = Section("BeltSection", null);
        belt.conveyerSection.SetActive(false);
        belt.sectionList = new List<GameObject> { Section("Section", belt.transform) };
        Conveyer surface = Make("BeltSurface").AddComponent<Conveyer>();
        surface.top = Make("BeltTop", surface.transform);
        // The belt top gets a Renderer, which gives it a material with a texture offset.
        surface.top.AddComponent<Renderer>();
        for (int i = 1; i <= 3; i++)
        {
            // For i from 1 to 3, x is i - 2, so the croissants sit at x = -1, 0 and 1, at height
            // 1.2.
            Pastry("Croissant" + i).transform.position = new Vector3(i - 2, 1.2f, 2);
        }
        Bounder plate = Make("Plate").AddComponent<Bounder>();
        plate.transform.position = new Vector3(0, 1, 0.5f);
        EndlessController endless = Make("Endless").AddComponent<EndlessController>();
        endless.swapInterval = 10f;
        endless.conveyer = belt;
        endless.runningLate = new List<PlayerVoiceItem>();

        // GameController.Awake finds this canvas by the Pause tag and reads its PauseController,
        // so the tag and the component must stay on the same object.
        Canvas pauseCanvas = MakeCanvas("PauseCanvas", false, "Pause");
        PauseController pause = pauseCanvas.gameObject.AddComponent<PauseController>();
        // The same late binding as on the start menu is used here: the options button's lambda
        // reads options after Options has returned.
        OptionsController options = null;
        pause.eventSystem = events;
        pause.resume = MakeButton("Resume", pauseCanvas.transform, pause.Unpause).gameObject;
        pause.optionsButton = MakeButton("PauseOptions", pauseCanvas.transform, () => options.open(pauseCanvas)).gameObject;
        options = Options(pause.optionsButton);
        // The pause menu is handed the general canvas of its own options controller.
        pause.optionsCanvas = options.generalCanvas;

        OrderListController orders = MakeCanvas("OrderList", true).gameObject.AddComponent<OrderListController>();
        orders.titleTextMinColour = new Color(0.2f, 0.6f, 0.2f);
        orders.titleTextMaxColour = new Color(0.4f, 1f, 0.4f);
        orders.multiplyFactor = 0.8f;
        // The title starts with the text Orders, while the order line and the cursor label take no
        // fields beyond the cursor itself.
        orders.title = MakeLabel("OrderTitle", orders.transform, "Orders").gameObject;
        MakeLabel("Order1", orders.transform, "1 croissant");
        orders.cursor = MakeLabel("OrderCursor", orders.transform).gameObject;
        // Each animator holds one state behaviour, which gets its enter and update calls from
        // Animator.Update.
        Make("Arm").AddComponent<Animator>().stateBehaviours.Add(new ArmAnimator());
        Make("Cronut").AddComponent<Animator>().stateBehaviours.Add(new CronutAnimator());
        Music("game");
    }

    static void Credits()
    {
        CreditsController credits = MakeCanvas("CreditsCanvas", true).gameObject.AddComponent<CreditsController>();
        credits.eventSystem = events;
        // The credits cursor is a blank 32 by 32 texture named cursor.
        credits.cursor = Blank("cursor");
        credits.titleTextMinColour = new Color(0.6f, 0.6f, 0.6f);
        credits.titleTextMaxColour = new Color(1f, 1f, 1f);
        credits.levelDescription = MakeLabel("CreditsText", credits.transform, "Credits\nDesign, code and art: the team\nMusic: the team\nThanks for playing!");
        Image fader = Add<Image>("Fader", credits.transform);
        // The fader starts fully transparent black and disabled, so Show does not list it.
        fader.color = new Color(0, 0, 0, 0);
        fader.enabled = false;
        credits.Fader = fader.gameObject;
        credits.returnObject = MakeButton("Return", credits.transform, credits.Return).gameObject;
        // The Return button starts inactive, so "click Return" fails in Find until something
        // activates it.
        credits.returnObject.SetActive(false);
        AudioSource music = Add<AudioSource>("Music", credits.transform);
        music.clip = new AudioClip { name = "credits" };
        // This source is played directly; the credits do not use the two-clip music controller.
        music.Play();
    }

    /// <summary>
    /// A null parent leaves the object at the root; the tag defaults to Untagged.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.SetParent(parent);
        return o;
    }

    static T Add<T>(string name, Transform parent) where T : Component, new() => Make(name, parent).AddComponent<T>();

    /// <summary>
    /// The shown flag sets whether the canvas starts enabled, which is also what decides whether
    /// Host's Show lists it.
    /// </summary>
    static Canvas MakeCanvas(string name, bool shown, string tag = "Untagged")
    {
        Canvas canvas = Make(name, null, tag).AddComponent<Canvas>();
        canvas.enabled = shown;
        return canvas;
    }

    /// <summary>
    /// The Image is added before the Button, so each button has an Image whose colour can be set
    /// and shown.
    /// </summary>
    static Button MakeButton(string name, Transform parent, System.Action click)
    {
        Button button = Add<Image>(name, parent).gameObject.AddComponent<Button>();
        button.onClick.AddListener(click);
        return button;
    }

    static Text MakeLabel(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// This gives a blank 32 by 32 texture under the given name, used where the scripts expect art.
    /// </summary>
    static Texture2D Blank(string name) => new Texture2D(32, 32) { name = name };
    static List<AudioClip> Clips(params string[] names) => names.Select(n => new AudioClip { name = n }).ToList();

    /// <summary>
    /// "menu" gives clips named menu_1 and menu_2, set on an object that also carries an
    /// AudioSource.
    /// </summary>
    static void Music(string name)
    {
        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<BackgroundMusicController>().backgroundMusic = Clips(name + "_1", name + "_2");
    }

    /// <summary>
    /// Each pastry carries an AudioSource, a Rigidbody and a Croissant with order name croissant,
    /// two crunch clips, no eating phrases, and a fixed hold offset and 90-degree turn.
    /// </summary>
    static GameObject Pastry(string name)
    {
        GameObject pastry = Make(name);
        pastry.AddComponent<AudioSource>();
        pastry.AddComponent<Rigidbody>();
        Croissant croissant = pastry.AddComponent<Croissant>();
        croissant.orderName = "croissant";
        croissant.collisionSounds = Clips("crunch_1", "crunch_2");
        croissant.eatingPhrases = new List<PlayerVoiceItem>();
        croissant.customHoldPosition = new Vector3(0, 0.05f, 0.1f);
        croissant.customHoldRotation = new Vector3(0, 90, 0);
        return pastry;
    }

    /// <summary>
    /// A belt section is an object with a Rigidbody and a BeltPiece.
    /// </summary>
    static GameObject Section(string name, Transform parent)
    {
        GameObject section = Make(name, parent);
        section.AddComponent<Rigidbody>();
        section.AddComponent<BeltPiece>();
        return section;
    }
}
