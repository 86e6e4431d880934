// Stand-in for the Unity 4 engine: the built-in components and assets the scripts use. Nothing is
// drawn and nothing is heard; they hold their state so that what is set reads back, animations fire
// their clips' events, cameras project, and GUI buttons take clicks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float depth { get; set; }
        /// <summary>
        /// Always the full screen size, whereas Unity's pixelWidth and pixelHeight follow the
        /// camera's viewport rect.
        /// </summary>
        public float pixelWidth { get { return Screen.width; } }
        public float pixelHeight { get { return Screen.height; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        float TanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        /// <summary>Perspective projection from the camera's transform; z is the depth in front of it.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            if (Mathf.Abs(l.z) < 1e-6f) l.z = 1e-6f;
            float sx = (l.x / (l.z * TanHalf * aspect) + 1f) * 0.5f * pixelWidth;
            float sy = (l.y / (l.z * TanHalf) + 1f) * 0.5f * pixelHeight;
            return new Vector3(sx, sy, l.z);
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            float nx = s.x / pixelWidth * 2f - 1f, ny = s.y / pixelHeight * 2f - 1f;
            var local = new Vector3(nx * TanHalf * aspect, ny * TanHalf, 1f);
            Vector3 dir = transform.rotation * local;
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
        public float floatParameter;
        public string stringParameter;
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
        /// <summary>Settable here, since the stand-in has no curves to take it from.</summary>
        public float length { get; set; }
        public AnimationEvent[] events { get { return eventList.ToArray(); } }
        public void AddEvent(AnimationEvent e) { eventList.Add(e); }
    }

    /// <summary>Legacy animation: playing a clip fires its events by name at their times on the same
    /// object, then stops at the clip's end.</summary>
    public class Animation : Behaviour
    {
        List<AnimationClip> clips = new List<AnimationClip>();
        AnimationClip playing;
        float playTime;
        bool autoPlayed;
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public bool isPlaying { get { return playing != null; } }

        public void AddClip(AnimationClip c, string newName)
        {
            c.name = newName;
            clips.Add(c);
        }

        public bool Play() { return Start(clip); }
        public bool Play(string animationName) { return Start(clips.FirstOrDefault(c => c.name == animationName) ?? (clip != null && clip.name == animationName ? clip : null)); }
        public void Stop() { playing = null; }

        bool Start(AnimationClip c)
        {
            if (c == null) return false;
            playing = c;
            playTime = 0;
            return true;
        }

        internal void StartIfAutomatic()
        {
            if (autoPlayed || !enabled) return;
            autoPlayed = true;
            if (playAutomatically && clip != null) Play();
        }

        internal void Advance(float dt)
        {
            if (playing == null || dt <= 0) return;
            AnimationClip c = playing;
            float from = playTime, to = playTime + dt;
            bool end = to >= c.length;
            playTime = to;
            foreach (var e in c.events.OrderBy(e => e.time))
            {
                if (e.time < from || !(e.time < to || (end && e.time <= c.length))) continue;
                Messages.Fire(gameObject, e);
                if (playing != c) return;
            }
            if (end && playing == c) playing = null;
        }
    }

    /// <summary>Mecanim's animator as a store of parameters and layer weights.</summary>
    public class Animator : Behaviour
    {
        Dictionary<int, object> parameters = new Dictionary<int, object>();
        Dictionary<int, float> layerWeights = new Dictionary<int, float>();

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char ch in name) h = (h ^ ch) * 16777619;
                return h;
            }
        }

        T Get<T>(int id) { return parameters.TryGetValue(id, out var v) && v is T t ? t : default(T); }
        public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
        public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
        public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }
        public int GetInteger(string name) { return Get<int>(StringToHash(name)); }
        public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { parameters[id] = value; }
        public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
        public float GetFloat(int id) { return Get<float>(id); }
        public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }
        public float GetLayerWeight(int layerIndex) { return layerWeights.TryGetValue(layerIndex, out float w) ? w : 0f; }
        /// <summary>Inverse kinematics is part of the renderer's pose; nothing is posed here.</summary>
        public void SetLookAtPosition(Vector3 position) { }
        public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight) { }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>State only: which clip is set and whether it plays.</summary>
    public class AudioSource : Behaviour
    {
        AudioClip clipValue;
        public AudioClip clip { get { return clipValue; } set { clipValue = value; } }
        /// <summary>
        /// Stays true until Stop is called, whereas in Unity a clip that is not looping reports
        /// false once it has finished.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Host.Show(gameObject.name + " plays " + (clipValue == null ? "nothing" : clipValue.name));
        }
        public void Stop()
        {
            if (isPlaying) Host.Show(gameObject.name + " stops " + (clipValue == null ? "nothing" : clipValue.name));
            isPlaying = false;
        }
        public void PlayOneShot(AudioClip c)
        {
            Host.Show(gameObject.name + " plays once " + (c == null ? "nothing" : c.name));
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        Texture mainTextureValue;
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        internal Renderer owner;
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name + " (Instance)"; mainTextureValue = source.mainTextureValue; offsets = new Dictionary<string, Vector2>(source.offsets); }

        public Texture mainTexture
        {
            get { return mainTextureValue; }
            set
            {
                mainTextureValue = value;
                if (owner != null) Host.Show(owner.gameObject.name + " shows " + (value == null ? "nothing" : value.name));
            }
        }
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return offsets.TryGetValue(propertyName, out var v) ? v : Vector2.zero; }
    }

    public class Renderer : Component
    {
        Material shared;
        bool instanced;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }

        /// <summary>As in Unity, reading it gives this renderer its own copy of the material.</summary>
        public Material material
        {
            get
            {
                if (!instanced && shared != null) { shared = new Material(shared) { owner = this }; instanced = true; }
                return shared;
            }
            set { shared = value; instanced = false; }
        }
    }

    public class TextMesh : Component
    {
        string textValue = "";
        public int fontSize { get; set; }
        public string text
        {
            get { return textValue; }
            set { textValue = value; Host.Show(gameObject.name + " reads \"" + value.Replace("\n", "/") + "\""); }
        }
    }

    public class GUIText : Behaviour
    {
        string textValue = "";
        public string text
        {
            get { return textValue; }
            set { if (value != textValue) Host.Show(gameObject.name + " reads \"" + value + "\""); textValue = value; }
        }
    }

    public class GUITexture : Behaviour
    {
        public Texture texture { get; set; }
        public Rect pixelInset { get; set; }

        /// <summary>The inset is placed from the object's viewport position, as Unity does.</summary>
        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 p = transform.position;
            Rect r = pixelInset;
            // The object's localScale is ignored here, while Unity adds localScale times the
            // screen size to the inset's size; no camera argument is taken either.
            return new Rect(p.x * Screen.width + r.x, p.y * Screen.height + r.y, r.width, r.height).Contains(screenPosition);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    /// <summary>Immediate-mode GUI: boxes and buttons are recorded, a button is true on the frame
    /// the mouse is released inside it.</summary>
    public static class GUI
    {
        internal static readonly List<string> drawn = new List<string>();
        internal static void Reset() { drawn.Clear(); }

        static Vector2 Pointer { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }

        public static void Box(Rect position, string text) { drawn.Add(text); }
        public static bool Button(Rect position, string text)
        {
            drawn.Add(text);
            // Any left-button release inside the rect counts, even when the press began outside
            // it, whereas Unity's button also needs the press to have started on it.
            return Input.GetMouseButtonUp(0) && position.Contains(Pointer);
        }
    }
}
