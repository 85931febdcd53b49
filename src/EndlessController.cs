/*
 * Raises difficulty every swapInterval seconds since level load. Each step speeds the belt by 0.2,
 * raises health decay by 0.005, lengthens the croissant spawn interval by 0.2, and cuts order due
 * time by 2 while it is above 20.
 */
using System.Collections.Generic;
using UnityEngine;

public class EndlessController : MonoBehaviour
{
    public float swapInterval = 0f;
    private float lastSwap = 0f;
    public BeltController conveyer;
    private GameController gameController;
    public List<PlayerVoiceItem> runningLate;
    public float trackingHealthDecay;
    // Use this for initialization
    void Start()
    {
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        trackingHealthDecay = gameController.healthDecayFactor;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeSinceLevelLoad - lastSwap > swapInterval)
        {
            Debug.Log("increasing difficulity!");
            lastSwap = Time.timeSinceLevelLoad;
            conveyer.speed = conveyer.speed + .2f;
            // If the decay factor was raised elsewhere past the tracked value, that higher value
            // becomes the base before 0.005 is added.
            if (gameController.healthDecayFactor > trackingHealthDecay) {
                trackingHealthDecay = gameController.healthDecayFactor;
            }
            gameController.healthDecayFactor = trackingHealthDecay + .005f;
            gameController.croissantSpawnInterval = gameController.croissantSpawnInterval + .2f;
            // For example, starting from 30 it falls to 28, 26, 24, 22 and 20, then stops, because
            // 20 is not above 20.
            if (gameController.orderDueTime > 20f)
            {
                gameController.orderDueTime = gameController.orderDueTime - 2f;
            }
        }
    }
}
