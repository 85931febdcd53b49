using UnityEngine;

/// <summary>
/// The player, on the object tagged Player: the pastry held, if any, and when it was picked up.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public Croissant croissant;
    public bool holding;
    public float actionTime;
}
