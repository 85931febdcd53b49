/*
 * Controls an item the player can hold. Each frame it picks the item's layer from held and
 * pickupable, and it plays a random crunch clip on collisions. PickUp and Drop move the item
 * between the world and the player's hold point while updating the player's holding state. The
 * hold point and the player are found by tag in Start, so PickUp needs both to exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class Croissant : MonoBehaviour
{
    public bool held = false;
    public bool pickupable = true;
    public bool edible = true;
    public bool transformable = true;
    public string orderName;
    public List<PlayerVoiceItem> eatingPhrases;
    public List<AudioClip> collisionSounds;
    public Vector3 customHoldPosition;
    public Vector3 customHoldRotation;
    private AudioSource audioSource;

    private GameObject playerHoldPosition;
    PlayerController player;
    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }
    void Start()
    {
        playerHoldPosition = GameObject.FindGameObjectWithTag("ObjectPosition");
        var playerObject = GameObject.FindGameObjectWithTag("Player");
        if (playerObject) {
            player = playerObject.GetComponent<PlayerController>();
        }
    }
    void Update() {
        // Held or non-pickupable items use layer 2 and the rest use layer 9, so the layer 0 set by
        // BackgroundSpawner is replaced here on the next frame.
        if (held || !pickupable)
        {
            this.gameObject.layer = 2;
        }
        else {
            this.gameObject.layer = 9;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag != "NoSound") {
            Crunch();
        }
    }

    void Crunch() {
        int selectedSoundIndex = Random.Range(0, collisionSounds.Count);
        audioSource.clip = collisionSounds[selectedSoundIndex];
        // Background copies from BackgroundSpawner have their AudioSource disabled, so they pick a
        // clip but stay silent.
        if (audioSource.enabled) {
            audioSource.Play();
        }
    }

    public void PickUp()
    {
        if (!pickupable)
        {
            return;
        }
        Crunch();
        held = true;
        this.transform.parent = playerHoldPosition.transform;
        // The world position is set first and then replaced by customHoldPosition relative to the
        // hold point; the rotation is then overridden by customHoldRotation as local euler angles.
        this.transform.position = playerHoldPosition.transform.position;
        this.transform.localPosition = customHoldPosition;
        this.transform.rotation = new Quaternion();
        this.transform.localEulerAngles = customHoldRotation;
        // Kinematic so that physics does not move the item away from the hold point; Drop turns
        // this off again.
        this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        player.croissant = this;
        player.holding = true;
        player.actionTime = Time.time;
    }

    public void Drop()
    {
        this.transform.parent = null;
        player.holding = false;
        player.croissant = null;
        held = false;
        this.gameObject.GetComponent<Rigidbody>().isKinematic = false;
    }


}
