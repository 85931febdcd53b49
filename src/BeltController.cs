/*
 * Drives a conveyor built from BeltPiece sections. Each section gets the shared speed and its own
 * movement coroutine, and new sections are chained on as earlier ones move away. Only the first
 * listed section starts the chain. After that, each created section waits until its local x is 2.3
 * units from the origin before it instantiates the next one, so the belt keeps refilling. Speed is
 * pushed to every section each frame, so changes made at runtime take effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeltController : MonoBehaviour {
    public GameObject conveyerSection;
    public float speed;
    private Vector3 destination = new Vector3(23, 0, 0);
    public List<GameObject> sectionList;
    // Use this for initialization
    void Start()
    {

        for (int i = 0; i < sectionList.Count; i++) {
            sectionList[i].GetComponent<BeltPiece>().speed = speed;
            StartCoroutine(sectionList[i].GetComponent<BeltPiece>().sectionMove(sectionList));
            if (i == 0) {
                StartCoroutine(createNext(sectionList[i]));
            }
        }
    }

    private void Update()
    {
        for (int i = 0; i < sectionList.Count; i++)
        {
            sectionList[i].GetComponent<BeltPiece>().speed = speed;
        }
    }
    private void create() {
        GameObject newSection = Instantiate(conveyerSection);
        newSection.transform.parent = this.transform;
        newSection.transform.localPosition = new Vector3(0f, 0f, 0f);
        newSection.transform.localRotation = conveyerSection.transform.localRotation;
        // The same list is passed to each BeltPiece, which removes itself when it reaches its end,
        // so Update only touches sections that still exist.
        sectionList.Add(newSection);
        newSection.GetComponent<BeltPiece>().speed = speed;
        StartCoroutine(newSection.GetComponent<BeltPiece>().sectionMove(sectionList));
        StartCoroutine(createNext(newSection));

    }
   
    IEnumerator createNext(GameObject section, float wait = 0f) {
        yield return new WaitForSeconds(wait);
        // Uses absolute x, so movement in either direction along local x triggers the next
        // section.
        while (Mathf.Abs(section.transform.localPosition.x) < 2.3)
        {
            yield return new WaitForEndOfFrame();
        }
        create();
    }
}
