// A stand-in for the Unity engine: input devices, screen, cursor, settings, saving and the log. The
// host (example/) sets the devices. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum KeyCode { None, E, H, Q, JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9 }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static HashSet<string> buttons = new HashSet<string>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        /// <summary>The names of the connected pads, set by the host.</summary>
        public static string[] joysticks = new string[0];

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetButtonDown(string button) => buttons.Contains(button);
        public static float GetAxis(string axis) => axes.GetValueOrDefault(axis);
        public static string[] GetJoystickNames() => joysticks;

        /// <summary>The host presses a key for one frame; it is released the frame after.</summary>
        public static void Press(KeyCode key)
        {
            down.Add(key);
            held.Add(key);
        }

        /// <summary>The host presses a virtual button for one frame.</summary>
        public static void Press(string button) => buttons.Add(button);

        /// <summary>The host holds an axis at a value until it sets another.</summary>
        public static void SetAxis(string axis, float value) => axes[axis] = value;

        internal static void EndFrame()
        {
            (up, held) = (held, up);
            held.Clear();
            down.Clear();
            buttons.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            buttons.Clear();
            axes.Clear();
            joysticks = new string[0];
            mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        }
    }

    public static class Screen
    {
        public static int width = 1024, height = 640;
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public enum CursorMode { Auto }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
        /// <summary>The image set last, null for the system's arrow; the host shows it.</summary>
        public static Texture2D texture;
        public static void SetCursor(Texture2D image, Vector2 hotspot, CursorMode mode) => texture = image;
    }

    /// <summary>Kept in memory for the run; a missing key reads 0.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Application
    {
        static string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");

        /// <summary>The folder for saves; the host may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(folder).FullName;
            set => folder = value;
        }
    }

    /// <summary>Public fields to JSON and back, through System.Text.Json.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object value) => JsonSerializer.Serialize(value, value.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>Writes to standard error, as Unity's player log.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }
}
