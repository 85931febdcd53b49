// The host's part: starts the player, feeds it the devices one command at a time and prints the screen,
// as Unity's player would.
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>Starts afresh with the named scene built at the end of the first frame.</summary>
    public static void Start(string scene)
    {
        // The builder is assigned before LoadScene, and the scene only exists once Frame has run,
        // so the first command already finds its objects.
        PlayerLoop.Reset();
        SceneManager.builder = Scenes.Build;
        SceneManager.LoadScene(scene);
        PlayerLoop.Frame();
    }

    /// <summary>Runs one command; returns what it shows, if anything.</summary>
    public static string Run(string command)
    {
        // Runs of spaces collapse, so "key  Space" still gives two words; a blank line gives no
        // words, FirstOrDefault yields null, and the null case returns an empty string.
        string[] words = command.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "wait":
                // Frames run until less than 0.001 s remains; with a fixedDeltaTime of 0.02, "wait
                // 0.1" runs five frames, and the margin keeps float rounding left after the fifth
                // subtraction from adding a sixth. A missing or non-numeric argument throws, and
                // Program's loop prints the exception to standard error.
                for (float left = float.Parse(words[1]); left > 0.001f; left -= PlayerLoop.fixedDeltaTime) PlayerLoop.Frame();
                break;
            case "key":
                // The key must be a KeyCode member name in its exact case, such as Space; any
                // other name throws.
                Input.Press(System.Enum.Parse<KeyCode>(words[1]));
                PlayerLoop.Frame();
                break;
            case "button":
                Input.Press(words[1]);
                PlayerLoop.Frame();
                break;
            case "axis":
                // The axis, mouse and pad commands run no frame, so scripts only see the change on
                // the next command that runs one.
                Input.SetAxis(words[1], float.Parse(words[2]));
                break;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                break;
            case "pad":
                Input.joysticks = words.Skip(1).ToArray();
                break;
            case "click":
                // The listener is invoked directly rather than through the event system, and the
                // frame that follows lets scripts react to the click.
                Find(words[1]).GetComponent<Button>().onClick.Invoke();
                PlayerLoop.Frame();
                break;
            case "set":
                Set(Find(words[1]), words[2]);
                break;
            case "show":
                return words.Length > 1 ? Show(Find(words[1])) : Show();
            case null:
                break;
            default:
                return "unknown command: " + command + "\n";
        }
        return "";
    }

    /// <summary>
    /// A missing name becomes an ArgumentException that names it, rather than a null reference
    /// failing later in the command.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new System.ArgumentException("no active object " + name);

    /// <summary>Drags a slider, flips a toggle or picks a dropdown entry, then runs a frame.</summary>
    static void Set(GameObject control, string value)
    {
        // For a control with no registered handlers, TryGetValue leaves both actions null and the
        // ?. calls do nothing. For the deadzone slider, the press runs before the value changes
        // and the release runs only after a frame has seen the new value.
        Scenes.dragHandlers.TryGetValue(control, out var drag);
        drag.press?.Invoke();
        // The three checks are independent, so the value must parse for every matching component:
        // "set Mute true" sets a toggle, and "set Graphics 2" sets a dropdown index.
        if (control.GetComponent<Slider>() is Slider slider) slider.value = float.Parse(value);
        if (control.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = bool.Parse(value);
        if (control.GetComponent<Dropdown>() is Dropdown dropdown) dropdown.value = int.Parse(value);
        PlayerLoop.Frame();
        drag.release?.Invoke();
    }

    /// <summary>The screen: each shown canvas with its texts, colours and values, the cursor and the resolution.</summary>
    static string Show()
    {
        StringBuilder screen = new StringBuilder();
        // Only enabled canvases are listed, so a hidden menu such as the options canvas is left
        // out until it is switched on.
        foreach (Canvas canvas in Object.FindObjectsOfType<Canvas>().Where(c => c.enabled))
        {
            screen.AppendLine("canvas " + canvas.name);
            foreach (Behaviour part in canvas.GetComponentsInChildren<Behaviour>())
            {
                // Text and Image appear only while enabled; a disabled one falls to null and is
                // skipped. Sliders, toggles and dropdowns appear whatever their state, and a
                // dropdown whose value has no option shows an empty string.
                string shown = part switch
                {
                    Text text when text.enabled => $"\"{text.text}\" {text.color}",
                    Image image when image.enabled => "image " + image.color,
                    Slider slider => slider.value.ToString("0.###"),
                    Toggle toggle => toggle.isOn ? "on" : "off",
                    Dropdown dropdown => dropdown.value < dropdown.options.Count ? dropdown.options[dropdown.value].text : "",
                    _ => null
                };
                if (shown != null) screen.AppendLine($"  {part.name}: {shown}");
            }
        }
        // A null cursor texture converts to false and is reported as arrow.
        screen.AppendLine($"cursor: {(Cursor.visible ? "visible" : "hidden")}, {Cursor.lockState}, {(Cursor.texture ? Cursor.texture.name : "arrow")}");
        screen.AppendLine($"screen: {Screen.width}x{Screen.height} {(Screen.fullScreen ? "fullscreen" : "windowed")}, quality {QualitySettings.GetQualityLevel()}");
        return screen.ToString();
    }

    /// <summary>An object: its position, rotation and its scripts' public fields.</summary>
    static string Show(GameObject shown)
    {
        StringBuilder text = new StringBuilder($"{shown.name}: position {shown.transform.position}, rotation {shown.transform.eulerAngles}\n");
        foreach (MonoBehaviour script in shown.GetComponents<MonoBehaviour>())
        {
            // DeclaredOnly limits the list to the fields each script's own class declares and
            // leaves out inherited ones.
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                text.AppendLine($"  {script.GetType().Name}.{field.Name} = {Format(field.GetValue(script))}");
            }
        }
        return text.ToString();
    }

    /// <summary>
    /// Order matters here: a string is also IEnumerable, so it must match first, and engine objects
    /// print only their name. A list holding 0.5 and 1/3 prints as "[0.5, 0.333]".
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        Object o => o.name,
        string s => s,
        IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]",
        float f => f.ToString("0.###"),
        _ => value.ToString()
    };
}
