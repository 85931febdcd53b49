/*
 * Turns the object from mouse or gamepad input, and moves a separate on-screen crosshair with the
 * right stick. Update picks the input mode each frame from the first joystick name and starts
 * quick turns. FixedUpdate applies the continuous rotation: in gamepad mode through AxisLook plus
 * crosshair movement, and in mouse mode through DeadZoneMouse, which uses the cursor's offset from
 * the screen centre. Both rotation paths pass their input through Logistic, which scales by the
 * sensitivities read once in Start. The quickturning flag is shared with the QuickTurn coroutine
 * so that only one turn runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

[AddComponentMenu("Camera/Simple Smooth Mouse Look ")]
public class MouseLook : MonoBehaviour
{
  

    public Vector2 clampInDegrees = new Vector2(360, 180);
    /// <summary>
    /// Sets how steep the curve in Logistic is; larger values make the output rise more sharply
    /// from near 0 to 2 around the centre of 150.
    /// </summary>
    public float sensitivitySigmoid = 0.01f;

    public Vector2 smoothing = new Vector2(3, 3);

	/// <summary>
	/// Fraction of screen height. On an axis, the mouse must be farther than Screen.height times
	/// this from the centre before that axis turns the view.
	/// </summary>
	public float deadzoneFactor = 0.25f;

	private Vector2 _mouseAbsolute;
	private Vector2 _smoothMouse;


	public bool lockCursor;
	/// <summary>
	/// Multiplies Logistic output in mouse mode.
	/// </summary>
	public float playerSetSensitivityFactor;
	/// <summary>
	/// Multiplies Logistic output in joystick mode, and so the left-stick view rotation.
	/// </summary>
	public float joystickPlayerSensitivityFactor;
	/// <summary>
	/// Scales how many pixels the right stick moves the crosshair per fixed step.
	/// </summary>
	public float rightJoystickPlayerSensitivityFactor;


	/// <summary>
	/// Starts true, so when Start finds no pad, the first Update takes the else-if branch and
	/// switches the cursor to the crosshairs texture.
	/// </summary>
	public bool joystickMode = true;
	public float joystickThreshold = 0.4f;
	public Texture2D crosshairs;
	public CursorLockMode cursorLock;
	public GameObject joystickCrosshairs;

	/// <summary>
	/// Used as pixels per fixed step for the crosshair, and halved as a degree multiplier in
	/// AxisLook.
	/// </summary>
	public float joystickAcceleration = 7f;

	private GameController gameController;
	/// <summary>
	/// True while QuickTurn runs; Update checks it so a second turn cannot start mid-turn.
	/// </summary>
	private bool quickturning;
	private Vector2 cursorHotspot;
	// Use this for initialization
	void Start ()
	{
		// Puts the hotspot at the texture centre using integer division, e.g. a 33x33 texture
		// gives (16,16).
		cursorHotspot = new Vector2(crosshairs.width/2, crosshairs.height/2);
		Cursor.SetCursor(crosshairs, cursorHotspot, CursorMode.Auto);
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		// GetJoystickNames can hold empty strings, so a pad only counts if the first name is
		// non-empty.
		if (Input.GetJoystickNames().Length != 0 && Input.GetJoystickNames()[0].Length > 0){
			Debug.Log("joytick_mode");
			joystickMode = true;
			joystickCrosshairs.SetActive(true);
		}
		else{
			Debug.Log("mouse mode");
			Cursor.visible = true;
			joystickCrosshairs.SetActive(false);
		}
		GameObject playerDataObject = gameController.playerData;
		// Without a player data object, all three sensitivities fall back to 1 and deadzoneFactor
		// keeps its inspector value.
		if (playerDataObject){
			playerSetSensitivityFactor = playerDataObject.GetComponent<PlayerData>().playerData.mouseSensitivity;
			deadzoneFactor = playerDataObject.GetComponent<PlayerData>().playerData.deadzoneFactor;
			joystickPlayerSensitivityFactor = playerDataObject.GetComponent<PlayerData>().playerData.joystickSensitivity;
			rightJoystickPlayerSensitivityFactor = playerDataObject.GetComponent<PlayerData>().playerData.rightJoystickSensitivity;
		}
		else{
			playerSetSensitivityFactor = 1.0f;
			joystickPlayerSensitivityFactor = 1.0f;
			rightJoystickPlayerSensitivityFactor = 1.0f;
		}
	}

	void Update(){
		// Rechecked every frame so that plugging in or removing a pad switches mode at runtime;
		// while a pad is present, the OS cursor stays hidden.
		if (Input.GetJoystickNames().Length != 0 && Input.GetJoystickNames()[0].Length > 0){
			Cursor.SetCursor(null, cursorHotspot, CursorMode.Auto);
			joystickMode = true;

			joystickCrosshairs.SetActive(true);
			Cursor.visible  = false;
		}
		else if (joystickMode){
			Cursor.SetCursor(null, cursorHotspot, CursorMode.Auto);
			joystickMode = false;
			Debug.Log("Swapping controls");
			Cursor.SetCursor(crosshairs, cursorHotspot, CursorMode.Auto);
			Cursor.visible = true;
			joystickCrosshairs.SetActive(false);
		}
		if (joystickMode){
			Cursor.lockState = CursorLockMode.Locked;
			// Both modes turn ±120 degrees of yaw, with negative meaning left; only the bound key
			// actions differ.
			if (KeyBindingManager.GetKeyDown(KeyAction.GamepadQuickTurnLeft) && !quickturning){
		        StartCoroutine( QuickTurn(new Vector3(0, -120, 0)) );
		    }
			if (KeyBindingManager.GetKeyDown(KeyAction.GamepadQuickTurnRight) && !quickturning){
		        StartCoroutine( QuickTurn(new Vector3(0, 120, 0)) );
		    }
		    if (KeyBindingManager.GetKeyDown(KeyAction.CenterGamepadCursor)){
		    	// Crosshair position is in screen pixels, the same space as the clamp in
		    	// FixedUpdate.
		    	joystickCrosshairs.transform.position = new Vector3(Screen.width/2.0f, Screen.height/2.0f, 0);
		    }
		}
		else{
			if (KeyBindingManager.GetKeyDown(KeyAction.QuickTurnLeft) && !quickturning){
		        StartCoroutine( QuickTurn(new Vector3(0, -120, 0)) );
		    }
			if (KeyBindingManager.GetKeyDown(KeyAction.QuickTurnRight) && !quickturning){
		        StartCoroutine( QuickTurn(new Vector3(0, 120, 0)) );
		    }
		}
	}

	/// <summary>
	/// Per-step rotations and pixel moves are not scaled by deltaTime, so running them here keeps
	/// their speed independent of frame rate.
	/// </summary>
	void FixedUpdate ()
	{
		if (joystickMode){
			AxisLook();
			// The "rightStick" pref holds -1 or 1 as written by OptionsController, which inverts
			// the axis; an unwritten key returns 0 and stops vertical crosshair motion.
			float movementVertical = Input.GetAxis("GamepadMouseVertical")*PlayerPrefs.GetInt("rightStick");
			float movementHorizontal = Input.GetAxis("GamepadMouseHorizontal");
			// Each axis is gated on its own. At full deflection with the default acceleration of 7
			// and a factor of 1, the crosshair moves 7 px per step.
			if (Mathf.Abs(movementVertical) > joystickThreshold){
				joystickCrosshairs.transform.position += new Vector3(0, movementVertical*joystickAcceleration*rightJoystickPlayerSensitivityFactor, 0);
			}
			if (Mathf.Abs(movementHorizontal) > joystickThreshold){
				joystickCrosshairs.transform.position += new Vector3(movementHorizontal*joystickAcceleration*rightJoystickPlayerSensitivityFactor, 0, 0);
			}
			//clamp cursor movement
			Vector3 centre = new Vector3(Screen.width / 2.0f, Screen.height/2.0f, 0);
			Vector3 distFromCentre = joystickCrosshairs.transform.position - centre;
			// Keeps the crosshair inside a circle with a radius of half the screen height; on
			// 1920x1080, a point 700 px right of centre is pulled back to 540 px.
			distFromCentre = Vector3.ClampMagnitude(distFromCentre, Screen.height/2.0f);
			joystickCrosshairs.transform.position = centre + distFromCentre;
		}
		else{
			if (lockCursor){
				// Confined keeps the pointer inside the window, so its offset from the centre
				// stays bounded.
				Cursor.lockState = CursorLockMode.Confined;
				Debug.Log(Input.mousePosition);
				Vector3 mousePos = Input.mousePosition;
				DeadZoneMouse(mousePos);
			}
			else{
				Cursor.lockState = CursorLockMode.None;
			}
		}
	} 

	/// <summary>
	/// Yaw is premultiplied (about world up) and pitch postmultiplied (about the object's own right
	/// axis), so no roll builds up. The negated "leftStick" pref turns its default of -1 into +1.
	/// </summary>
	void AxisLook(){
		float movementVertical = Input.GetAxis("GamepadVertical")*-PlayerPrefs.GetInt("leftStick");
		float movementHorizontal = Input.GetAxis("GamepadHorizontal");
		if (Mathf.Abs(movementHorizontal) > joystickThreshold){
			// With the default settings, a stick value of 1 gives 0.5 inside Logistic,
			// exp(1.495)≈4.46, so the output is 2/5.46≈0.37, times 3.5 ≈ 1.28 degrees per step; a
			// value of 0.5 gives nearly the same, so speed barely depends on deflection.
			Quaternion horRot = Quaternion.Euler(0.0f, Logistic(movementHorizontal)*joystickAcceleration/2, 0.0f);
			transform.rotation = horRot*transform.rotation;
		}
		if (Mathf.Abs(movementVertical) > joystickThreshold){
			Quaternion verRot = Quaternion.Euler(Logistic(movementVertical)*joystickAcceleration/2, 0.0f, 0.0f);
			transform.rotation = transform.rotation*verRot;
			// localEulerAngles.x lies in [0,360). Values under 180 are clamped to 0–60 and larger
			// ones to 300–360, limiting pitch to 60 degrees each side of level; z is zeroed to
			// drop roll.
			float xVal = transform.localEulerAngles.x;
			if (xVal < 180.0f){
				xVal = Mathf.Clamp(xVal, 0.0f, 60.0f);
			}
			else{
				xVal = Mathf.Clamp(xVal, 300.0f, 360.0f);
			}
			transform.localEulerAngles = new Vector3(xVal, transform.localEulerAngles.y, 0);
		}
	}


	/// <summary>
	/// The pixel offset from the screen centre drives rotation. For example, at a height of 1080
	/// and a factor of 0.25, the deadzone is 270 px; an offset of 400 becomes 200, exp(-0.5)≈0.61,
	/// so 2/1.61≈1.24 degrees per step times sensitivity.
	/// </summary>
	void DeadZoneMouse(Vector3 mousePos){
		Vector3 centre = new Vector3(Screen.width / 2.0f, Screen.height/2.0f, 0);
		Vector3 distFromCentre = mousePos - centre;
		float deadzone = Screen.height * deadzoneFactor;
		if (Mathf.Abs(distFromCentre.x) > deadzone){
			Quaternion horRot = Quaternion.Euler(0.0f, Logistic(distFromCentre.x), 0.0f);
			transform.rotation = horRot*transform.rotation;
		}
		if (Mathf.Abs(distFromCentre.y) > deadzone){
			// Screen y grows upward while positive x rotation pitches down, so the offset is
			// negated to make a pointer above centre pitch the view up.
			Quaternion verRot = Quaternion.Euler(Logistic(-distFromCentre.y), 0.0f, 0.0f);
			transform.rotation = transform.rotation*verRot;
			float xVal = transform.localEulerAngles.x;
			if (xVal < 180.0f){
				xVal = Mathf.Clamp(xVal, 0.0f, 60.0f);
			}
			else{
				xVal = Mathf.Clamp(xVal, 300.0f, 360.0f);
			}
			transform.localEulerAngles = new Vector3(xVal, transform.localEulerAngles.y, 0);
		}
	}

	/// <summary>
	/// Halves the input, maps its magnitude through 2/(1+e^(-k(|x|-150))), restores the sign, then
	/// scales by the active mode's sensitivity. A raw magnitude of 300 gives exactly 1, and the
	/// output never reaches 2 times the factor.
	/// </summary>
	float Logistic(float input){
		input *= 0.5f;
		float maxOutput = 2;
		float center = 150;
		float output = maxOutput / (1 + Mathf.Exp(-sensitivitySigmoid * (Mathf.Abs(input) - center)));
	 	if (input < 0){
			output *= -1;
		}
		if (joystickMode){
			return output * joystickPlayerSensitivityFactor;
		}
		return output * playerSetSensitivityFactor;
	}

    IEnumerator QuickTurn(Vector3 angle)
    {
        quickturning = true;
        Quaternion fromAngle = transform.rotation;
        // The target is fixed at the start, and the slerp overwrites the rotation every frame, so
        // other rotation during the turn does not carry over.
        Quaternion toAngle = Quaternion.Euler(transform.eulerAngles + angle);
        // Time.deltaTime * 2 makes the turn last about half a second; the loop stops before t
        // reaches 1, so the target rotation is set once it ends.
        for (float t = 0f; t < 1f; t += Time.deltaTime * 2)
        {
            transform.rotation = Quaternion.Slerp(fromAngle, toAngle, t);
            yield return null;
        }
        transform.rotation = toAngle;
        quickturning = false;
    }
}
