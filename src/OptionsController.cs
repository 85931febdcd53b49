/*
 * Runs an options menu split over three canvases (general, controls, gamepad), with open and back
 * to enter and leave it. Start copies settings from PlayerData and PlayerPrefs into the widgets,
 * and Update copies widget values back each frame, but only for whichever canvas is enabled.
 * Quality, resolution and fullscreen live in PlayerPrefs; Awake applies them, and UI callbacks
 * change them. Stick inversion is stored as a PlayerPrefs value of ±1 that MouseLook multiplies
 * into its axes. open remembers the calling canvas and sets PauseController.inInstructions so that
 * Unpause does nothing; back saves PlayerData, restores that canvas and clears the flag, so the
 * two are used as a pair.
 */
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OptionsController : MonoBehaviour
{

    public Toggle monochromeToggle;
    public Toggle muteToggle;
    public Toggle windowedToggle;
    public Toggle HardModeToggle;
    public Text MouseSensitivityText;
    public Slider MouseSensitivitySlider;
    public Text MasterVolumeText;
    public Slider MasterVolumeSlider;
    public Text MusicVolumeText;
    public Slider MusicVolumeSlider;
    public Dropdown GraphicsDropdown;
    public Dropdown ResolutionDropdown;
    public Text LeftJoystickSensitivityText;
    public Slider LeftJoystickSensitivitySlider;
    public Text RightJoystickSensitivityText;
    public Slider RightJoystickSensitivitySlider;

    

    public Canvas generalCanvas;
    public Button switchFromControlsButton;
    public Canvas controlsCanvas;
    public Button switchFromGeneralButton;
    public Canvas gamepadCanvas;
    public Button switchFromGamepadButton;
    public Toggle leftStick;
    public Toggle rightStick;
    public Text DeadzoneText;
    public Slider DeadzoneSlider;
    public Image DeadzoneSprite;
    
    public EventSystem eventSystem;
    public GameObject optionsButton;
    private PlayerData playerData;
    /// <summary>
    /// Set by open and re-enabled by back.
    /// </summary>
    private Canvas backCanvas;
    private PauseController pauseController;

	/// <summary>
	/// Labels for ResolutionDropdown, in the same order as resolutions.
	/// </summary>
	List<string> resolutionDescriptions = new List<string> 
	{ 
			"1024x640", "1136x640", "1152x720", "1280x720", "1366x768", "1280x800", "1440x900", "1600x900", "1600x1024", "1680x1050", "1920x1080"
		};

	/// <summary>
	/// Must stay in the same order and length as resolutionDescriptions, since a dropdown index is
	/// used directly as an index here.
	/// </summary>
	List<int[]> resolutions = new List<int[]> 
	{ 
		new int[2]{1024,640}, new int[2]{1136, 640}, new int[2]{1152, 720}, new int[2]{1280, 720}, new int[2]{1366, 768}, new int[2]{1280, 800}, new int[2]{1440, 900}, new int[2]{1600, 900}, new int[2]{1600, 1024}, new int[2]{1680, 1050}, new int[2]{1920, 1080}
	};


	private Settings settingsScript;

	void Awake(){
		// 0 means the key was never written; it becomes -1 (toggle on) so that MouseLook's axis
		// multiplier is not zero.
		if (PlayerPrefs.GetInt("leftStick") == 0) {
			PlayerPrefs.SetInt("leftStick", -1);
		}
		if (PlayerPrefs.GetInt("rightStick") == 0) {
			PlayerPrefs.SetInt("rightStick", -1);
		}
		// An unwritten Quality key gives level 0.
		QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("Quality"));
		// An unwritten key gives index 0, the 1024x640 entry.
		int resolution = PlayerPrefs.GetInt("Resolution");
		// Only a stored value of 1 means fullscreen; any other value, including an unset 0, leaves
		// the game windowed.
		if (PlayerPrefs.GetInt("Fullscreen") == 1){
			windowedToggle.isOn = false;
		}
		else{
			windowedToggle.isOn = true;
		}
		Screen.SetResolution(resolutions[resolution][0], resolutions[resolution][1], !windowedToggle.isOn);
	}

    void Start()
    {
        GameObject pause = GameObject.FindGameObjectWithTag("Pause");
        if (pause)
        {
            pauseController = pause.GetComponent<PauseController>();
        }
		// Built in list order, so the dropdown index that setResolution receives matches the index
		// into resolutions.
		ResolutionDropdown.options = new List<Dropdown.OptionData>() { 
			new Dropdown.OptionData(resolutionDescriptions[0]), 
			new Dropdown.OptionData(resolutionDescriptions[1]), 
			new Dropdown.OptionData(resolutionDescriptions[2]), 
			new Dropdown.OptionData(resolutionDescriptions[3]), 
			new Dropdown.OptionData(resolutionDescriptions[4]), 
			new Dropdown.OptionData(resolutionDescriptions[5]),
			new Dropdown.OptionData(resolutionDescriptions[6]), 
			new Dropdown.OptionData(resolutionDescriptions[7]), 
			new Dropdown.OptionData(resolutionDescriptions[8]), 
			new Dropdown.OptionData(resolutionDescriptions[9]),
			new Dropdown.OptionData(resolutionDescriptions[10])};

		// Needs an object tagged PlayerData in the scene.
		playerData = GameObject.FindGameObjectWithTag("PlayerData").GetComponent<PlayerData>();
		LeftJoystickSensitivitySlider.value = playerData.playerData.joystickSensitivity;
		RightJoystickSensitivitySlider.value = playerData.playerData.rightJoystickSensitivity;
		MouseSensitivitySlider.value = playerData.playerData.mouseSensitivity;
		MasterVolumeSlider.value = playerData.playerData.masterVolume;
		MusicVolumeSlider.value = playerData.playerData.musicVolume;
		monochromeToggle.isOn = playerData.playerData.greyscale;
		muteToggle.isOn = playerData.playerData.mute;
        // The hard mode toggle is the inverse of easyMode.
        HardModeToggle.isOn = !playerData.playerData.easyMode;
		GraphicsDropdown.value = QualitySettings.GetQualityLevel();
		ResolutionDropdown.value = PlayerPrefs.GetInt("Resolution");
		DeadzoneSlider.value = playerData.playerData.deadzoneFactor;
		// A pref of 1 shows the toggle off and anything else shows it on, matching the mapping
		// Update writes back.
		if (PlayerPrefs.GetInt("leftStick") == 1){
			leftStick.isOn = false;
		}
		else{
			leftStick.isOn = true;
		}
		if (PlayerPrefs.GetInt("rightStick") == 1){
			rightStick.isOn = false;
		}
		else{
			rightStick.isOn = true;
		}
	}

    void Update()
    {
		// While the general canvas is shown, refreshData runs every frame; values from the other
		// canvases are only stored in playerData until back calls refreshData.
		if (generalCanvas.enabled){
	    	playerData.playerData.masterVolume = MasterVolumeSlider.value;
			playerData.playerData.musicVolume = MusicVolumeSlider.value;
			playerData.playerData.greyscale = monochromeToggle.isOn;
			playerData.playerData.mute= muteToggle.isOn;
            playerData.playerData.easyMode = !HardModeToggle.isOn;
			MasterVolumeText.text = MasterVolumeSlider.value.ToString("0");
			// The music slider is scaled by 100 for display (0.75 shows "75"), while the master
			// value is shown as is, rounded.
			MusicVolumeText.text = (MusicVolumeSlider.value*100.0f).ToString("0");
			playerData.refreshData();
		}
		if (controlsCanvas.enabled){
			playerData.playerData.mouseSensitivity = MouseSensitivitySlider.value;
			MouseSensitivityText.text = MouseSensitivitySlider.value.ToString("0.00");
			playerData.playerData.deadzoneFactor = DeadzoneSlider.value;
			// The "%" format multiplies by 100, so a slider value of 0.25 becomes 0.5 and shows
			// "50.00%".
			DeadzoneText.text = (DeadzoneSlider.value*2).ToString("0.00%");
		}
		if (gamepadCanvas.enabled){
			// A toggle that is on writes -1 and one that is off writes 1; these are the
			// multipliers MouseLook reads every fixed step.
			if (leftStick.isOn){
				PlayerPrefs.SetInt("leftStick", -1);
			}
			else{
				PlayerPrefs.SetInt("leftStick", 1);
			}
			if (rightStick.isOn){
				PlayerPrefs.SetInt("rightStick", -1);
			}
			else{
				PlayerPrefs.SetInt("rightStick", 1);
			}
			playerData.playerData.joystickSensitivity = LeftJoystickSensitivitySlider.value;
			playerData.playerData.rightJoystickSensitivity = RightJoystickSensitivitySlider.value;
			LeftJoystickSensitivityText.text = LeftJoystickSensitivitySlider.value.ToString("0.00");
			RightJoystickSensitivityText.text = RightJoystickSensitivitySlider.value.ToString("0.00");
		}
        

    }

	/// <summary>
	/// Shows a square preview with sides of Screen.height times the slider value, e.g. 1080 × 0.25
	/// = 270 px; DeadzoneSlideStop hides it again.
	/// </summary>
	public void DeadzoneSlideBegin(){
		DeadzoneSprite.enabled = true;
		DeadzoneSprite.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.height*DeadzoneSlider.value, Screen.height*DeadzoneSlider.value);
	}
	public void DeadzoneChange(){
		DeadzoneSprite.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.height*DeadzoneSlider.value, Screen.height*DeadzoneSlider.value);
	}

	public void DeadzoneSlideStop(){
		DeadzoneSprite.enabled = false;
	}
	/// <summary>
	/// Windowed mode stores Fullscreen 0, then reapplies the stored resolution in the new mode.
	/// </summary>
	public void setWindowedMode(bool windowed){
		int resolution = PlayerPrefs.GetInt("Resolution");
		if (windowed){
			PlayerPrefs.SetInt("Fullscreen", 0);
		}
		else{
			PlayerPrefs.SetInt("Fullscreen", 1);
		}
		Screen.SetResolution(resolutions[resolution][0], resolutions[resolution][1], !windowed);
	}

	public void setGraphicsQuality(int newQuality){
		QualitySettings.SetQualityLevel(newQuality);
		PlayerPrefs.SetInt("Quality", newQuality);
	}

	/// <summary>
	/// The index is stored so that Awake applies the same resolution on the next run.
	/// </summary>
	public void setResolution(int index){
		Screen.SetResolution(resolutions[index][0], resolutions[index][1], !windowedToggle.isOn);
		PlayerPrefs.SetInt("Resolution", index);
	}
	/// <summary>
	/// Only the sliders change here; Update copies them into playerData while the controls canvas
	/// is enabled.
	/// </summary>
	public void trackpadDefaults(){
		DeadzoneSlider.value = 0.1f;
		MouseSensitivitySlider.value = 1.5f;
	}
	public void mouseDefaults(){
		DeadzoneSlider.value = 0.25f;
		MouseSensitivitySlider.value = 1.0f;
	}

	/// <summary>
	/// Each switch leaves exactly one of the three canvases enabled and focuses a button for
	/// gamepad navigation; setting firstSelectedGameObject lets PauseController.Update restore
	/// focus.
	/// </summary>
	public void swtichToControls(){
		eventSystem.SetSelectedGameObject(switchFromControlsButton.gameObject);
		eventSystem.firstSelectedGameObject = switchFromControlsButton.gameObject;
		generalCanvas.enabled = false;
        gamepadCanvas.enabled = false;
        controlsCanvas.enabled = true;
	}
	public void switchToGeneral(){
		eventSystem.SetSelectedGameObject(switchFromGeneralButton.gameObject);
		eventSystem.firstSelectedGameObject = switchFromGeneralButton.gameObject;
		controlsCanvas.enabled = false;
        gamepadCanvas.enabled = false;
        generalCanvas.enabled = true;
	}
	public void switchToGamepad(){
		eventSystem.SetSelectedGameObject(switchFromGamepadButton.gameObject);
		eventSystem.firstSelectedGameObject = switchFromGamepadButton.gameObject;
		controlsCanvas.enabled = false;
        generalCanvas.enabled = false;
        gamepadCanvas.enabled = true;

	}

    public void open(Canvas originatingCanvas){
    	originatingCanvas.enabled = false;
    	backCanvas = originatingCanvas;
		generalCanvas.enabled = true;
		// Focus goes to the first Button found under the general canvas.
		eventSystem.SetSelectedGameObject(generalCanvas.gameObject.GetComponentInChildren<Button>().gameObject);
		eventSystem.firstSelectedGameObject = generalCanvas.gameObject.GetComponentInChildren<Button>().gameObject;
        if (pauseController){
            pauseController.inInstructions = true;
        }
    }

    /// <summary>
    /// Refreshes and saves the data before hiding the menu, so edits made on any canvas are kept.
    /// </summary>
    public void back(){
		playerData.refreshData();
		playerData.savePlayerData();
		generalCanvas.enabled = false;
		controlsCanvas.enabled = false;
		gamepadCanvas.enabled = false;
    	backCanvas.enabled = true;
		eventSystem.SetSelectedGameObject(optionsButton);
		eventSystem.firstSelectedGameObject = optionsButton;
        if (pauseController){
            pauseController.inInstructions = false;
        }
    }
}
