using UnityEngine;

/// <summary>
/// The settings holder of the start menu, found by its tag "Settings" and removed by the credits.
/// </summary>
public class Settings : MonoBehaviour
{
}
