// A stand-in for the Unity engine: holders for sound, rendering, physics and animation, with no
// playback, drawing or simulation. The host reports contacts with SendMessage. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;
        /// <summary>
        /// Play only sets isPlaying, and nothing here ever clears it, unlike Unity, where isPlaying
        /// turns false once a non-looping clip has finished.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collision(GameObject other) => gameObject = other;
    }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>Stays in one state; its behaviours get OnStateEnter on the first frame, OnStateUpdate after.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public List<StateMachineBehaviour> stateBehaviours = new List<StateMachineBehaviour>();
        bool entered;

        void Update()
        {
            foreach (StateMachineBehaviour b in stateBehaviours)
            {
                if (entered) b.OnStateUpdate(this, default, 0);
                else b.OnStateEnter(this, default, 0);
            }
            entered = true;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
