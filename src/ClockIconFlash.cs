/*
 * Toggles this object's Image on and off every half second, forever, once the coroutine is
 * started, and sets running to true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class ClockIconFlash : MonoBehaviour
{
    public bool running;

    public IEnumerator clockFlash() {
        running = true;
        Image image = this.gameObject.GetComponent<Image>();
        while (true) {
            image.enabled = !image.enabled;
            yield return new WaitForSeconds(.5f);
        }
    }
}
