// Stand-in for the Unity engine, not the engine itself: art, sound, camera, animator, 2D bodies,
// UI and scene loading, as far as the game's scripts use them. A speaker writes to standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class MeshRenderer : Component
    {
        public readonly Material material = new Material();
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5f;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            if (clip != null)
                Console.WriteLine("sound: " + clip.name);
        }

        /// <summary>Plays the clip from a new object that is destroyed when the clip ends.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Destroy(go, clip.length);
        }
    }

    public class Animator : Component
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    /// <summary>Mass 1; a force acts over one physics step of 0.02 s.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force)
        {
            velocity.x += force.x * 0.02f;
            velocity.y += force.y * 0.02f;
        }
    }

    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Action onClick;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
    }
}
