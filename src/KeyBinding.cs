using System;
using UnityEngine;

/// <summary>
/// One action and the key that triggers it, as KeyBindingManager.UpdateDictionary takes it.
/// </summary>
[Serializable]
public class KeyBinding
{
    public KeyAction keyAction;
    public KeyCode keyCode;
}
