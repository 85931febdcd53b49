/*
 * Animates the colour of every child Text, ping-ponging between two colours and scaled by
 * multiplyFactor, and blinks a cursor glyph. Each effect runs on its own timer and only refreshes
 * once its interval has passed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class OrderListController : MonoBehaviour
{
	public GameObject title;
    public Color titleTextMinColour, titleTextMaxColour;
    public GameObject cursor;
    public Color currentColor;
	private Text cursorText;
    private Text[] orders;
	public float swapInterval = .001f;

	public float cursorFlashInterval = .1f;
	public float multiplyFactor = 1f;
	//Time swap
	private float swapTime;
	private float cursorSwapTime;

	private void Awake(){
		
		if (cursor){
			cursorText = cursor.GetComponent<Text>();
		}
	}
	void Update()
	{
		if (swapTime < Time.time)
		{
			foreach (Text text in gameObject.GetComponentsInChildren<Text>())
			{
                // PingPong on Time.time goes 0→1→0 every 2 seconds; the multiply scales every
                // channel, alpha included.
                text.color = Color.Lerp(titleTextMinColour, titleTextMaxColour, Mathf.PingPong(Time.time, 1.0f))
                                                    * multiplyFactor;
                
                // Holds the colour of the last child Text processed.
                currentColor = text.color;
			}
			swapTime = Time.time + swapInterval;
		}

		// cursorText is only set in Awake when a cursor is assigned, so the cursor check guards
		// its use.
		if (cursor && cursorSwapTime < Time.time){
			if (cursorText.text == ""){
				cursorText.text = "▮";
			}
			else{
				cursorText.text = "";
			}
			cursorSwapTime = Time.time + cursorFlashInterval;
		}
		
	}
}
