/*
 * Keeps a single child near this object's centre. Each frame it clamps the child's local x and z
 * to ±0.1, and y to ±0.2 when includeY is set. When a new child appears, it waits 0.3 s and then
 * makes the child's rigidbody kinematic, if the child is still parented here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bounder : MonoBehaviour {
    public bool includeY = false;
    public GameObject currentlyHeld;
    public bool isBound = false;
   
    // Update is called once per frame
    void Update () {
        if (this.transform.childCount == 1) {
            Transform child = this.transform.GetChild(0);
            var y = child.localPosition.y;
            if (includeY) {
                y = Mathf.Clamp(child.localPosition.y, -.2f, .2f);
            }
            child.localPosition = new Vector3(Mathf.Clamp(child.localPosition.x, -.1f, .1f), y, Mathf.Clamp(child.localPosition.z, -.1f, .1f));
            // Comparing against currentlyHeld lets a swap between frames start a new bind even if
            // the child count never dropped.
            if (!isBound || this.transform.GetChild(0).gameObject != currentlyHeld) {

                
                isBound = true;
                StartCoroutine(waitAndBind(child));
                currentlyHeld = this.transform.GetChild(0).gameObject;
            }
        }
        else {
            // With zero or several children the bound state is cleared, so an object that returns
            // later gets bound again.
            isBound = false;
        }
	}

    IEnumerator waitAndBind(Transform child) {
        yield return new WaitForSeconds(.3f);
        if (child && child.parent == this.transform) {
            child.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        }
        
    }
}
