// Stand-in for the Unity engine: animation, sprites, audio and the camera, with no rendering or sound.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A plain list of states, each with a tag and a length in seconds, that follow one another by
    /// time; the last one lasts.
    /// </summary>
    public class Animator : Behaviour
    {
        public (string tag, float length)[] states = { ("", 0f) };
        internal float time;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.GetValueOrDefault(name);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float end = 0;
            return new AnimatorStateInfo(states.FirstOrDefault(s => time < (end += s.length), states[^1]).tag);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string tag;

        internal AnimatorStateInfo(string tag)
        {
            this.tag = tag;
        }

        public bool IsTag(string tag) => this.tag == tag;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    /// <summary>
    /// An orthographic camera: orthographicSize world units from the centre to the top of a screen
    /// of pixelWidth by pixelHeight.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int pixelWidth = 800;
        public int pixelHeight = 600;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixels = pixelHeight / (2 * orthographicSize);
            Vector3 local = position - transform.position;
            return new Vector3(local.x * pixels + pixelWidth / 2f, local.y * pixels + pixelHeight / 2f, local.z);
        }
    }
}
