/*
 * Spawns the croissant prefab as a child of this object every spawnInterval seconds, up to 300
 * children, and makes each copy inert scenery: default layer, audio disabled and not pickupable.
 */
using UnityEngine;

public class BackgroundSpawner : MonoBehaviour {
    public float spawnInterval = 5f;
    private float lastSpawn = 0f;
    public GameObject croissantPrefab;
    private void Update()
    {
        // With lastSpawn starting at 0 and the default 5 s interval, the first spawn happens once
        // Time.time passes 5.
        if ((Time.time - lastSpawn) > spawnInterval && this.gameObject.transform.childCount < 300)
        {
            lastSpawn = Time.time;
            Spawn();
        }
    }
    private void Spawn() {
        var spawnedObject = Instantiate(croissantPrefab);
        spawnedObject.transform.SetParent(this.transform);
        spawnedObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        spawnedObject.transform.localRotation = this.transform.rotation;
        spawnedObject.layer = 0;
        spawnedObject.GetComponent<AudioSource>().enabled = false;
        spawnedObject.GetComponent<Croissant>().pickupable = false;
    }
   
}
