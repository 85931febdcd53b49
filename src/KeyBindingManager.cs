/*
 * Holds a global map from actions to keys and answers key queries for actions through Unity's
 * Input. UpdateDictionary adds a binding or overwrites an existing one.
 */
using System.Collections.Generic;
using UnityEngine;

public static class KeyBindingManager {
    public static Dictionary<KeyAction, KeyCode> keyDict = new Dictionary<KeyAction, KeyCode>();

    public static KeyCode GetKeyCode(KeyAction key) {
        KeyCode keyValue = default;
        // An unbound action leaves the default KeyCode, which is KeyCode.None.
        keyDict.TryGetValue(key, out keyValue);
        return keyValue;
    }

    public static bool GetKey(KeyAction key) {
        keyDict.TryGetValue(key, out KeyCode keyValue);
        // The query methods do the same lookup, so an unbound action asks Input about
        // KeyCode.None.
        return UnityEngine.Input.GetKey(keyValue);
    }

    public static bool GetKeyDown(KeyAction key) {
        keyDict.TryGetValue(key, out KeyCode keyValue);
        return UnityEngine.Input.GetKeyDown(keyValue);
    }

    public static bool GetKeyUp(KeyAction key) {
        keyDict.TryGetValue(key, out KeyCode keyValue);
        return UnityEngine.Input.GetKeyUp(keyValue);
    }

    public static void UpdateDictionary(KeyBinding key) {
        if (!keyDict.ContainsKey(key.keyAction)) {
            keyDict.Add(key.keyAction, key.keyCode);
        }
        else {
            keyDict[key.keyAction] = key.keyCode;
        }
    }

}
