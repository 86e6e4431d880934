// Stand-in for the Unity 4 engine: Time, Random, Input (read from the device the host feeds),
// Screen, Debug, Application, and Host, the entry point the game's start drives the frames through.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's runtime statics using values the host sets instead of a real clock, device
    /// or random seed. Input reads the Device's current and last-frame state, and Host.Step
    /// advances time and then runs network, mouse events and world in that order.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Host.Step sets this to FrameTime times timeScale, with 0 on the first frame, rather than
        /// measuring real time as Unity does.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public static class Random
    {
        /// <summary>
        /// A fixed seed makes each run repeat the same numbers, whereas Unity seeds itself
        /// unpredictably at startup.
        /// </summary>
        internal static System.Random rng = new System.Random(0);
        public static int Range(int min, int max) { return max <= min ? min : min + rng.Next(max - min); }
        /// <summary>
        /// NextDouble stays below 1, so max, and 1 for value, are never returned here, while
        /// Unity's float Range and value include them.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static float value { get { return (float)rng.NextDouble(); } }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    public enum KeyCode
    {
        /// <summary>
        /// This is a small subset, and its numbers differ from Unity's ASCII-based key codes.
        /// </summary>
        None, Escape, Space, Return, Backspace, Tab,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        KeypadPlus, KeypadMinus, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>The input device: what the host sets before each frame and Input reads.</summary>
    public sealed class Device
    {
        internal readonly HashSet<string> buttons = new HashSet<string>(), lastButtons = new HashSet<string>();
        internal readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
        internal readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal readonly bool[] mouse = new bool[3], lastMouse = new bool[3];
        public Vector3 MousePosition;
        public Vector3 Acceleration;
        public readonly List<Touch> Touches = new List<Touch>();

        public void SetButton(string name, bool down) { if (down) buttons.Add(name); else buttons.Remove(name); }
        public void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
        public void SetAxis(string name, float value) { axes[name] = value; }
        public void SetMouseButton(int button, bool down) { mouse[button] = down; }

        internal void EndFrame()
        {
            lastButtons.Clear(); lastButtons.UnionWith(buttons);
            lastKeys.Clear(); lastKeys.UnionWith(keys);
            Array.Copy(mouse, lastMouse, mouse.Length);
        }

        /// <summary>Key names as Unity's Input.GetKey(string) takes them: "k", "1", "escape".</summary>
        public static KeyCode ParseKey(string name)
        {
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            if (name == "[+]") return KeyCode.KeypadPlus;
            if (name == "[-]") return KeyCode.KeypadMinus;
            // An unknown name gives KeyCode.None, so GetKey returns false where Unity throws an
            // ArgumentException.
            return Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k) ? k : KeyCode.None;
        }
    }

    public static class Input
    {
        static Device d { get { return Host.Device; } }
        public static bool GetButton(string name) { return d.buttons.Contains(name); }
        public static bool GetButtonDown(string name) { return d.buttons.Contains(name) && !d.lastButtons.Contains(name); }
        public static bool GetButtonUp(string name) { return !d.buttons.Contains(name) && d.lastButtons.Contains(name); }
        /// <summary>
        /// An axis that was never set reads 0 here, where Unity throws, and GetAxisRaw returns the
        /// same value with none of Unity's smoothing difference.
        /// </summary>
        public static float GetAxis(string name) { return d.axes.TryGetValue(name, out float v) ? v : 0f; }
        public static float GetAxisRaw(string name) { return GetAxis(name); }
        public static bool GetKey(KeyCode key) { return d.keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return d.keys.Contains(key) && !d.lastKeys.Contains(key); }
        public static bool GetKey(string name) { return GetKey(Device.ParseKey(name)); }
        public static bool GetMouseButton(int button) { return d.mouse[button]; }
        public static bool GetMouseButtonDown(int button) { return d.mouse[button] && !d.lastMouse[button]; }
        public static bool GetMouseButtonUp(int button) { return !d.mouse[button] && d.lastMouse[button]; }
        public static Vector3 mousePosition { get { return d.MousePosition; } }
        public static Vector3 acceleration { get { return d.Acceleration; } }
        public static Touch[] touches { get { return d.Touches.ToArray(); } }
        public static int touchCount { get { return d.Touches.Count; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Write(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Host.Write(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Host.Write("Error: " + message); }
        public static void LogException(Exception e)
        {
            string where = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? "";
            Host.Write(e.GetType().Name + ": " + e.Message + " " + where);
        }
        /// <summary>
        /// These draw nothing, where Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        public static void Quit() { Host.QuitRequested = true; }
        public static void LoadLevel(int index) { World.levelQueue.Add((index, false)); }
        public static void LoadLevelAdditive(int index) { World.levelQueue.Add((index, true)); }
    }

    /// <summary>The stand-in's driver: the game's start registers its scenes, builds its prefabs,
    /// feeds the device and steps the frames through this class.</summary>
    public static class Host
    {
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static readonly Device Device = new Device();
        public static readonly List<string> Log = new List<string>();
        /// <summary>Layer names, as the project's tag manager defines them.</summary>
        public static readonly string[] LayerNames = new string[32];
        public static float FrameTime = 1f / 60f;
        public static bool QuitRequested;
        /// <summary>Prints what a player would see or hear (music, texts) beside the log.</summary>
        public static bool Trace;
        public static Action<string> Output = Console.WriteLine;

        static readonly Regex richText = new Regex("</?color[^>]*>");

        public static void Reset(int seed)
        {
            World.Clear();
            Scenes.Clear();
            Log.Clear();
            Physics.Reset();
            Network.Reset();
            Device.buttons.Clear(); Device.keys.Clear(); Device.axes.Clear(); Device.Touches.Clear();
            Array.Clear(Device.mouse, 0, 3);
            Device.EndFrame();
            Device.MousePosition = Vector3.zero;
            Device.Acceleration = Vector3.zero;
            Array.Clear(LayerNames, 0, 32);
            LayerNames[0] = "Default"; LayerNames[1] = "TransparentFX"; LayerNames[2] = "Ignore Raycast"; LayerNames[4] = "Water";
            Random.rng = new System.Random(seed);
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
            QuitRequested = false;
            GUI.Reset();
        }

        /// <summary>The labels of the GUI boxes and buttons drawn in the last frame.</summary>
        public static IReadOnlyList<string> Drawn { get { return GUI.drawn; } }

        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

        /// <summary>Builds an object kept outside the scene: not found, not updated, only cloned.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            bool was = World.buildingPrefab;
            World.buildingPrefab = true;
            try { return build(); }
            finally { World.buildingPrefab = was; }
        }

        /// <summary>A scene object by name, active or not (the device aims at hidden objects too).</summary>
        public static GameObject FindInScene(string name) { return World.objects.FirstOrDefault(g => !g.destroyed && g.name == name); }

        /// <summary>Runs one frame at the fixed step.</summary>
        public static void Step()
        {
            if (Time.frameCount > 0)
            {
                Time.deltaTime = FrameTime * Time.timeScale;
                Time.time += Time.deltaTime;
            }
            Time.frameCount++;
            Network.Poll();
            MouseEvents.Step();
            World.Frame();
            Device.EndFrame();
        }

        internal static void Write(string message)
        {
            string text = richText.Replace(message, "").Trim();
            Log.Add(text);
            Output?.Invoke(text);
        }

        internal static void Show(string what) { if (Trace) Output?.Invoke(string.Format(System.Globalization.CultureInfo.InvariantCulture, "  ~ {0:F2}s {1}", Time.time, what)); }
    }
}
