/*
 * Pauses and resumes play by freezing the time scale, disabling MouseLook and PlayerController,
 * and toggling this object's canvas. While inOptions or inInstructions is set (OptionsController
 * sets the latter), Unpause does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class PauseController : MonoBehaviour
{
    public Canvas optionsCanvas;
    private GameController gameController;
    private MouseLook mouseLook;
    private PlayerController playerController;
    private Canvas pauseCanvas;
    public bool inOptions;
    public bool inInstructions;
	public EventSystem eventSystem;
	public GameObject resume;
	public GameObject optionsButton;
	private PlayerData playerData;
	

    void Start()
    {
        mouseLook = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MouseLook>();
        playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }

	void Update(){
		if (!playerData){
			// Looked up on the first Update that has no cached PlayerData.
			playerData = gameController.playerData.GetComponent<PlayerData>();
		}
		// While paused with a pad connected, focus returns to the first selected object if nothing
		// is selected, so gamepad navigation never loses focus.
		if (gameController.paused && Input.GetJoystickNames().Length != 0 && eventSystem.currentSelectedGameObject == null){
			eventSystem.SetSelectedGameObject(eventSystem.firstSelectedGameObject);
		}
	}

    public void Pause()
    {
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        Time.timeScale = 0f;
        mouseLook.enabled = false;
        gameObject.GetComponent<Canvas>().enabled = true;
        playerController.enabled = false;
		// With no pad, the mouse cursor is shown and confined; with a pad, focus goes to the
		// resume button.
		if (Input.GetJoystickNames().Length == 0){
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.Confined;
		}
		else{
			eventSystem.SetSelectedGameObject(resume);
			eventSystem.firstSelectedGameObject = resume;
		}
    }

    public void Unpause()
    {
        if (!inOptions && !inInstructions)
        {
            // Sets the crosshairs texture back as the cursor, with its hotspot at the corner.
            Cursor.SetCursor(mouseLook.crosshairs, Vector2.zero, CursorMode.Auto);
            Debug.Log("unpause");
            mouseLook.enabled = true;
            gameObject.GetComponent<Canvas>().enabled = false;
            playerController.enabled = true;
			Time.timeScale = 1f;
            gameController.paused = false;
            eventSystem.SetSelectedGameObject(null);
        }
    }
}
