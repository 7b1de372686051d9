// Stand-in for the Unity engine, which cannot run here: no drawing, animation, sound or real UI,
// only the values they would show, and 2D box colliders that Engine compares each step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;

        internal override string Show() => "sprite " + (sprite?.name ?? "none");
    }

    public class Animator : Behaviour
    {
        public string lastTrigger { get; private set; }

        public void SetTrigger(string name) => lastTrigger = name;

        internal override string Show() => "animator " + (lastTrigger ?? "none") + (enabled ? " on" : " off");
    }

    public class ParticleSystem : Component
    {
        public bool played { get; private set; }

        public void Play() => played = true;

        internal override string Show() => played ? "particles played" : null;
    }

    public class AudioSource : Behaviour
    {
        public bool played { get; private set; }

        public void Play() => played = true;

        internal override string Show() => played ? "sound played" : null;
    }

    public class Rigidbody2D : Component
    {
        public bool simulated = true;
        public Vector2 velocity;
    }

    // A box of size, centred on its object's position.
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    // 3D: only the parameter of Grind's 3D handlers, which nothing sends.
    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject { get; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;

        internal override string Show() => "sprite " + (sprite?.name ?? "none");
    }
}

namespace UnityEngine.AI
{
    // Scripts import UnityEngine.AI and call nothing in it.
    public class NavMeshAgent : Behaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        // For the host: build, which creates a scene's objects, is run for LoadScene(buildIndex).
        public static void Register(int buildIndex, Action build) => scenes[buildIndex] = build;

        // Destroys the current scene's objects and builds the scene registered under sceneBuildIndex.
        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject gameObject in Engine.objects.ToArray())
            {
                if (gameObject.transform.parent == null)
                {
                    Object.Destroy(gameObject);
                }
            }
            scenes[sceneBuildIndex]();
        }
    }
}
