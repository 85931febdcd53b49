// A stand-in for the Unity engine: canvases, UI controls with their events, and the event system's
// selection. The host wires the controls to the scripts and sets their values. Not Unity's code.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>Enabled means shown, with the controls below it.</summary>
    public class Canvas : Behaviour { }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic { }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>A control with a value; a changed value is told to its listeners.</summary>
    public class ValueControl<T> : Behaviour
    {
        T current;
        public UnityEvent<T> onValueChanged = new UnityEvent<T>();

        protected T Value
        {
            get => current;
            set
            {
                if (EqualityComparer<T>.Default.Equals(current, value)) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Toggle : ValueControl<bool>
    {
        public bool isOn { get => Value; set => Value = value; }
    }

    public class Slider : ValueControl<float>
    {
        public float value { get => Value; set => Value = value; }
    }

    public class Dropdown : ValueControl<int>
    {
        public List<OptionData> options = new List<OptionData>();
        public int value { get => Value; set => Value = value; }

        public class OptionData
        {
            public string text;
            public OptionData(string text) => this.text = text;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public GameObject firstSelectedGameObject;
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action listener) => listeners.Add(listener);
        public void Invoke() => listeners.ForEach(listener => listener());
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> listener) => listeners.Add(listener);
        public void Invoke(T value) => listeners.ForEach(listener => listener(value));
    }
}
