using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's state, on the object tagged GameController: the player's data, the pause flag and the
/// difficulty values. It registers the default key bindings and pauses or resumes on Cancel.
/// </summary>
public class GameController : MonoBehaviour
{
    public GameObject playerData;
    public bool paused;
    public float healthDecayFactor;
    public float croissantSpawnInterval;
    public float orderDueTime;
    public List<KeyBinding> defaultBindings = new List<KeyBinding>
    {
        new KeyBinding { keyAction = KeyAction.Health, keyCode = KeyCode.H },
        new KeyBinding { keyAction = KeyAction.QuickTurnLeft, keyCode = KeyCode.Q },
        new KeyBinding { keyAction = KeyAction.QuickTurnRight, keyCode = KeyCode.E },
        new KeyBinding { keyAction = KeyAction.GamepadHealth, keyCode = KeyCode.JoystickButton3 },
        new KeyBinding { keyAction = KeyAction.GamepadQuickTurnLeft, keyCode = KeyCode.JoystickButton4 },
        new KeyBinding { keyAction = KeyAction.GamepadQuickTurnRight, keyCode = KeyCode.JoystickButton5 },
        new KeyBinding { keyAction = KeyAction.CenterGamepadCursor, keyCode = KeyCode.JoystickButton9 }
    };
    private PauseController pauseController;

    void Awake()
    {
        playerData = GameObject.FindGameObjectWithTag("PlayerData");
        pauseController = GameObject.FindGameObjectWithTag("Pause").GetComponent<PauseController>();
        foreach (KeyBinding binding in defaultBindings)
        {
            KeyBindingManager.UpdateDictionary(binding);
        }
    }

    void Update()
    {
        // Cancel pauses the game, and Cancel again resumes it unless the pause menu refuses.
        if (Input.GetButtonDown("Cancel"))
        {
            if (!paused)
            {
                paused = true;
                pauseController.Pause();
            }
            else
            {
                pauseController.Unpause();
            }
        }
    }
}
