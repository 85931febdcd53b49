/*
 * Plays one randomly chosen clip from the list on start, then each frame copies the saved music
 * volume onto the audio source unless fading is set.
 */
using System.Collections.Generic;
using UnityEngine;


public class BackgroundMusicController : MonoBehaviour {
    public List<AudioClip> backgroundMusic;
    private AudioSource source;
    public bool fading;

    public PlayerData playerData;


    // Use this for initialization
    void Start () {
        source = this.gameObject.GetComponent<AudioSource>();
        // The integer Random.Range excludes its upper bound, so any index in the list can be
        // picked.
        source.clip = backgroundMusic[Random.Range(0, backgroundMusic.Count)];
        source.Play();
        playerData = GameObject.FindGameObjectWithTag("PlayerData").GetComponent<PlayerData>();
    }

    // Update is called once per frame
    void Update () {
        // While fading is true, the volume is left as it is instead of being reset to the stored
        // setting every frame.
        if (!fading) {
            source.volume = playerData.MusicVolume;
        }
    }
}
