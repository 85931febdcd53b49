/*
 * Animates the belt by scrolling the top's texture at a rate proportional to speed, and sets each
 * touching body's velocity along this object's forward axis on every contact step.
 */
using UnityEngine;

public class Conveyer : MonoBehaviour {
    public float speed = 30;
    public GameObject top;
    Material material;
    // Use this for initialization
    void Start () {
        material = top.GetComponent<Renderer>().material;
    }
	
	// Update is called once per frame
	void Update () {
        material.mainTextureOffset += new Vector2(0f, (speed*0.024f) * Time.deltaTime);
	}

    void OnCollisionStay(Collision collision) {
        collision.gameObject.GetComponent<Rigidbody>().velocity =  (speed  * Time.deltaTime * transform.forward);
    }
}
