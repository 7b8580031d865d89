// Stand-in for the rest of the Unity API that the game's scripts call: time, keys, PlayerPrefs kept in
// memory, Application, Debug, the camera, the animator's parameters and states, audio that prints what
// it plays, renderers and materials, and the inspector attributes. Not Unity; no rendering or sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            // Every frame lasts exactly Engine.FrameTime here, so deltaTime and
            // realtimeSinceStartup follow no clock; Unity measures the real frame.
            deltaTime = Engine.FrameTime * timeScale;
            time += deltaTime;
            realtimeSinceStartup += Engine.FrameTime;
            frameCount++;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = time = realtimeSinceStartup = 0;
            frameCount = 0;
        }
    }

    public enum KeyCode { None, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow }

    public static class Input
    {
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        /// <summary>A key pressed by the host: down on the next frame, up on the one after.</summary>
        internal static void Press(KeyCode key) { nextDown.Add(key); }

        internal static void BeginFrame()
        {
            down = nextDown;
            up = nextUp;
            nextUp = new HashSet<KeyCode>(down);
            nextDown = new HashSet<KeyCode>();
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Reset()
        {
            down.Clear();
            up.Clear();
            nextDown.Clear();
            nextUp.Clear();
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static void SetFloat(string key, float value) { values[key] = value; }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Console.WriteLine("open: " + url); }

        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.World().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        float Tangent { get { return Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
        float Aspect { get { return Screen.width / (float)Screen.height; } }

        /// <summary>The ray from the camera through a screen point (pixels, origin at the bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            var local = new Vector3((2 * pos.x / Screen.width - 1) * Tangent * Aspect, (2 * pos.y / Screen.height - 1) * Tangent, 1);
            // The ray starts at the camera's position; Unity's starts on the near clip plane.
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((local.x / local.z / (Tangent * Aspect) + 1) / 2 * Screen.width, (local.y / local.z / Tangent + 1) / 2 * Screen.height, local.z);
        }
    }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        /// <summary>
        /// Only the bare state name matches here; Unity also accepts the name with its layer in
        /// front.
        /// </summary>
        public bool IsName(string name) { return name == state; }
    }

    /// <summary>Parameters and states without a controller asset: the host tells which trigger leads to
    /// which state, and the trigger is taken when the animator steps after Update.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, string> transitions = new Dictionary<string, string>();
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
        readonly Dictionary<AvatarIKGoal, float> ikWeights = new Dictionary<AvatarIKGoal, float>();
        string state = "Idle";

        internal void AddTransition(string trigger, string toState) { transitions[trigger] = toState; }
        internal object Parameter(string name) { return parameters.TryGetValue(name, out var v) ? v : null; }

        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        /// <summary>
        /// The layer argument is ignored, so every layer shares one state.
        /// </summary>
        public void Play(string stateName, int layer) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ikPositions[goal] = goalPosition; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikWeights[goal] = value; }

        internal void Step()
        {
            if (!enabled) return;
            foreach (var trigger in triggers.Where(transitions.ContainsKey).ToArray())
            {
                state = transitions[trigger];
                triggers.Remove(trigger);
            }
            foreach (var mb in gameObject.components.OfType<MonoBehaviour>().ToArray()) Engine.Send(mb, "OnAnimatorIK", 0);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Prints an "audio:" line for what it plays or stops.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        string Label { get { return clip != null ? clip.name : name; } }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("audio: play " + Label);
        }

        public void Stop()
        {
            if (!isPlaying) return;
            isPlaying = false;
            Console.WriteLine("audio: stop " + Label);
        }

        public void PlayOneShot(AudioClip oneShot) { Console.WriteLine("audio: one shot " + (oneShot != null ? oneShot.name : "none")); }
    }

    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public Material[] sharedMaterials = new Material[0];
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying never turns false again here; Unity's does once the system has stopped.
        /// </summary>
        public void Play() { isPlaying = true; }
    }
}
