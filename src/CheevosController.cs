/*
 * Drives the achievements menu canvas. On start it reads the saved player data and recolours each
 * button whose achievement is met. The open method hides the calling canvas and shows this one;
 * back reverses that and returns focus to cheevosButton. While this canvas is shown, Cancel calls
 * back, and with a joystick connected a lost selection is restored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CheevosController : MonoBehaviour
{

    public EventSystem eventSystem;
    public GameObject cheevosButton;
    public Color unfinishedColour;
    public Color finishedColor;
    public Text achievementText;
    public Button viewCredits;
    public Button firstLevel;
    public Button fifthLevel;
    public Button threeMinutesEndless;
    public Button sixMinutesEndless;
    public Button allLevels;
    public Button levelZero;
    public Button eatenDino;
    public Button eatenTrain;
    public Button eaten30pastries;
    /// <summary>
    /// Looked up by tag in Start, so an object tagged PlayerData with that component must be in the
    /// scene.
    /// </summary>
    PlayerData playerData;

    /// <summary>
    /// Canvas that back re-enables; it is assigned only in open, so back requires open to have run
    /// first.
    /// </summary>
    Canvas backCanvas;
    void Start()
    {
        playerData = GameObject.FindGameObjectWithTag("PlayerData").GetComponent<PlayerData>();
        if (playerData.playerData.creditsViewed) {
            viewCredits.gameObject.GetComponent<Image>().color = finishedColor;
        }
        if (playerData.playerData.firstCampaignComplete) {
            firstLevel.gameObject.GetComponent<Image>().color = finishedColor;
        }
        if (playerData.playerData.fifthCampaignComplete) {
            fifthLevel.gameObject.GetComponent<Image>().color = finishedColor;
        }
        if (playerData.playerData.over3minutesEndless) {
            threeMinutesEndless.gameObject.GetComponent<Image>().color = finishedColor;
        }
        if (playerData.playerData.over6minutesEndless) {
            sixMinutesEndless.gameObject.GetComponent<Image>().color = finishedColor;
        }
        if (playerData.playerData.allMainLevelsComplete) {
            allLevels.gameObject.GetComponent<Image>().color = finishedColor;
        }
        if (playerData.playerData.bonusComplete) {
            levelZero.gameObject.GetComponent<Image>().color = finishedColor;
        }
        if (playerData.playerData.hasEatenDino) {
            eatenDino.gameObject.GetComponent<Image>().color = finishedColor;
        }
        if (playerData.playerData.hasEatenTrain) {
            eatenTrain.gameObject.GetComponent<Image>().color = finishedColor;
        }
        // Unlike the other checks, this one is a threshold: an eatenCount of 30 or more counts as
        // finished.
        if (playerData.playerData.eatenCount >= 30)
        {
            eaten30pastries.gameObject.GetComponent<Image>().color = finishedColor;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Input is read only while this canvas is enabled, so Cancel pressed in other menus does
        // not trigger back.
        if (this.gameObject.GetComponent<Canvas>().enabled) {
            if (Input.GetButtonDown("Cancel"))
            {
                back();
            }
            // Without a selection a gamepad has nothing to navigate from, so focus falls back to
            // the first selected object set by open or back.
            if (Input.GetJoystickNames().Length != 0 && eventSystem.currentSelectedGameObject == null) {
                eventSystem.SetSelectedGameObject(eventSystem.firstSelectedGameObject);
            }
        }
        

    }
    public void DisplayText(string text) {
        achievementText.text = text;
    }

    public void open(Canvas originatingCanvas)
    {
        
        originatingCanvas.enabled = false;
        Debug.Log(originatingCanvas);
        backCanvas = originatingCanvas;
        this.gameObject.GetComponent<Canvas>().enabled = true;
        // The first Button found among the children gets focus and also becomes the fallback that
        // Update restores.
        eventSystem.SetSelectedGameObject(this.gameObject.GetComponentInChildren<Button>().gameObject);
        eventSystem.firstSelectedGameObject = this.gameObject.GetComponentInChildren<Button>().gameObject;
    }
    public void back()
    {
        this.gameObject.GetComponent<Canvas>().enabled = false;
        backCanvas.enabled = true;
        // cheevosButton receives focus and becomes the fallback selection again.
        eventSystem.SetSelectedGameObject(cheevosButton);
        eventSystem.firstSelectedGameObject = cheevosButton;
    }
}
