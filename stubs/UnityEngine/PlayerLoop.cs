// A stand-in for the Unity engine: the player loop, time, coroutines and scene loading, driven by the
// host (example/) one frame at a time. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, timeSinceLevelLoad;
        public static float timeScale = 1f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForFixedUpdate { }

    public class WaitForEndOfFrame { }

    /// <summary>The host's side of the engine: it runs frames and starts afresh.</summary>
    public static class PlayerLoop
    {
        public const float fixedDeltaTime = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> dying = new List<Object>();
        static List<Routine> routines = new List<Routine>();
        static float physicsTime;
        static int frame;

        class Routine
        {
            public Behaviour owner;
            public IEnumerator steps;
            public object wait;
            public float until;
            public int frame;
        }

        /// <summary>Forgets every object, routine, input and setting, as a fresh start of the player.</summary>
        public static void Reset()
        {
            objects.Clear();
            dying.Clear();
            routines.Clear();
            physicsTime = 0;
            Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0;
            Time.timeScale = 1f;
            SceneManager.pending = null;
            Screen.SetResolution(1024, 640, false);
            Input.Reset();
            PlayerPrefs.values.Clear();
            QualitySettings.SetQualityLevel(0);
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            AudioListener.volume = 1f;
        }

        /// <summary>
        /// One frame: Awake, Start, the physics steps with FixedUpdate, Update, the coroutines, then
        /// destroyed objects leave, a pending scene loads and one-frame input clears.
        /// </summary>
        public static void Frame(float seconds = fixedDeltaTime)
        {
            frame++;
            float delta = Time.deltaTime = seconds * Time.timeScale;
            Time.time += delta;
            Time.timeSinceLevelLoad += delta;
            foreach (Behaviour b in Live()) Awake(b);
            foreach (Behaviour b in Live().Where(b => b.enabled && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            for (physicsTime += delta; physicsTime > fixedDeltaTime - 1e-4f; physicsTime -= fixedDeltaTime)
            {
                Time.deltaTime = fixedDeltaTime;
                Send("FixedUpdate");
                Resume(r => r.wait is WaitForFixedUpdate);
            }
            Time.deltaTime = delta;
            Send("Update");
            Resume(r => r.frame < frame && (r.wait == null || r.wait is WaitForSeconds && Time.time > r.until - 1e-4f));
            Resume(r => r.wait is WaitForEndOfFrame);
            foreach (Object o in dying.ToList()) Kill(o);
            dying.Clear();
            routines.RemoveAll(r => r.owner.destroyed);
            if (SceneManager.pending != null) SceneManager.Load();
            Input.EndFrame();
        }

        static List<Behaviour> Live() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Behaviour>()).ToList();

        static void Send(string message)
        {
            foreach (Behaviour b in Live().Where(b => b.enabled && b.started && !b.destroyed)) Call(b, message);
        }

        internal static void Awake(Behaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        /// <summary>Calls a message by name, private ones too, when the script has it.</summary>
        internal static void Call(Behaviour b, string message, object value = null)
        {
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object[] args = m?.GetParameters().Length == 1 ? new[] { value } : null;
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Start(Behaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.steps.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.wait = r.steps.Current;
            r.frame = frame;
            r.until = Time.time + ((r.wait as WaitForSeconds)?.seconds ?? 0);
        }

        static void Resume(Func<Routine, bool> ready)
        {
            foreach (Routine r in routines.Where(ready).ToList())
            {
                if (!r.owner.destroyed && routines.Contains(r)) Step(r);
            }
        }

        internal static void Kill(Object o)
        {
            o.destroyed = true;
            if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject g = (GameObject)o;
            foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
            foreach (Component part in g.components) part.destroyed = true;
            g.transform.parent?.children.Remove(g.transform);
            objects.Remove(g);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host's builder of a scene by its name, in place of Unity's scene files.</summary>
        public static Action<string> builder;
        internal static string pending;

        /// <summary>Loads at the end of the frame: all but the kept objects go, then the scene is built.</summary>
        public static void LoadScene(string name) => pending = name;

        internal static void Load()
        {
            foreach (GameObject g in PlayerLoop.objects.Where(g => g.transform.parent == null && !g.kept).ToList()) PlayerLoop.Kill(g);
            string name = pending;
            pending = null;
            Time.timeSinceLevelLoad = 0;
            builder(name);
        }
    }
}
