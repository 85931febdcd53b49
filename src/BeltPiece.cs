/*
 * Moves a conveyor section along its own x axis once per physics step until its local x reaches
 * 23, then removes it from the shared section list and destroys it. Anything that collides with
 * the section has its velocity zeroed.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class BeltPiece : MonoBehaviour {
    public float speed;
    public float collisionSpeed = 10f;
    private Vector3 destination = new Vector3(23, 0, 0);

    void OnCollisionEnter(Collision collision ) {
        Debug.Log(collision.gameObject);
        collision.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
    }
    public IEnumerator sectionMove(List<GameObject> sectionList)
    {
        while (this.transform.localPosition.x < destination.x)
        {
            Rigidbody rigidbody = this.gameObject.GetComponent<Rigidbody>();
            // The step is speed times frame delta, converted to world space so the section follows
            // its own rotated x axis.
            Vector3 nextPosition = this.transform.position + this.transform.TransformDirection(new Vector3(Time.deltaTime * speed, 0f, 0f));
            
            rigidbody.MovePosition(nextPosition);

            yield return new WaitForFixedUpdate();
        }
        sectionList.Remove(this.gameObject);
        Destroy(this.gameObject);
    }
}
