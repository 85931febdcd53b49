using UnityEngine;

/// <summary>
/// Only exposes four object slots for the inspector. Update does nothing.
/// </summary>
public class Listener : MonoBehaviour
{
    public GameObject box1;
    public GameObject box2;
    public GameObject box3;
    public GameObject box4;

    // Update is called once per frame
    void Update()
    {
        
    }

}
