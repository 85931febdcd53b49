/*
 * Runs the credits scene. On start it types out the description one character at a time, marks the
 * credits as viewed in saved player data, removes the Settings object and sets a centred cursor.
 * Title texts pulse between two colours, and the Action button skips the typing. When the text is
 * complete the return control appears, and Return fades to black before loading the start menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class CreditsController : MonoBehaviour {
    public GameObject Fader;
    public GameObject returnObject;
    public Text levelDescription;
    public Color titleTextMinColour;
    public Color titleTextMaxColour;
    public float swapInterval = .001f;
    public EventSystem eventSystem;
    public Texture2D cursor;

    bool skipWriting;
    float swapTime;
	// Use this for initialization
	void Start () {
        StartCoroutine(WriteDescription(levelDescription.text, 1.7f));
        Destroy(GameObject.FindGameObjectWithTag("Settings"));
        // The hotspot is at the texture's centre, so clicks register at the middle of the cursor
        // image.
        Vector2 cursorOffset = new Vector2(cursor.width / 2, cursor.height / 2);
        Cursor.SetCursor(cursor, cursorOffset, CursorMode.Auto);
        PlayerData playerData = GameObject.FindGameObjectWithTag("PlayerData").GetComponent<PlayerData>();
        playerData.playerData.creditsViewed = true;
        playerData.savePlayerData();

    }
    public void Return() {
        StartCoroutine(FadeStart("start_menu"));
    }
    public IEnumerator FadeStart(string scene = "main")
    {

        Image image = Fader.GetComponent<Image>();
        AudioSource audio = gameObject.GetComponentInChildren<AudioSource>();
        image.enabled = true;
        yield return new WaitForSeconds(0.5f);
        // Alpha rises by 0.05 every 0.1 s, so a fade from transparent takes 20 steps, about 2 s,
        // and lowers the volume by 1 in total.
        while (image.color.a < 1)
        {
            image.color = new Color(0, 0, 0, image.color.a + .05f);
            audio.volume = audio.volume - .05f;
            yield return new WaitForSeconds(.1f);
        }
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene(scene);
    }
    // Update is called once per frame
    void Update () {
        // Colours update at most once per swapInterval; PingPong swings the lerp factor from 0 to
        // 1 and back every 2 s.
        if (swapTime < Time.time)
        {
            foreach (Text text in this.gameObject.GetComponentsInChildren<Text>()) {
                text.color = Color.Lerp(titleTextMinColour, titleTextMaxColour, Mathf.PingPong(Time.time, 1));
            }                       
            swapTime = Time.time + swapInterval;
        }
        if (Input.GetButtonDown("Action")) {
            skipWriting = true;
        }
    }



    public IEnumerator WriteDescription(string description, float wait = 1.7f)
    {
        Debug.Log(description);
        levelDescription.enabled = true;
        levelDescription.text = "";

        foreach (char character in description)
        {

            levelDescription.text += character;
            // The skip check comes after the append, so at least one character is written before
            // the full text replaces it.
            if (skipWriting)
            {
                break;
            }
            yield return new WaitForSeconds(.01f);
            int lastIndex = levelDescription.text.Length - 1;
            // Adds an extra 0.02 s pause after a newline; lastIndex > 0 excludes the first
            // character.
            if ((lastIndex > 0) && (levelDescription.text.Substring(lastIndex) == "\n"))
            {
                yield return new WaitForSeconds(.02f);
            }


        }
        // Sets the complete text, which also covers the case where the loop ended early through a
        // skip.
        levelDescription.text = description;
        returnObject.SetActive(true);
    }

}
