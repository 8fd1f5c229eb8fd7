// Stand-in for the engine's services and plain components (namespace UnityEngine): PlayerPrefs
// in memory, Screen, RenderSettings, Material, Light, Camera, Rigidbody, audio, the Animator and
// the legacy Animation. No rendering, physics or sound: what the scripts read and set is kept,
// a played clip is logged.
using System.Collections.Generic;

namespace UnityEngine
{
    public class HideInInspector : System.Attribute { }

    public struct RaycastHit { }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }
    public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }

    public static class Screen
    {
        public static int sleepTimeout;
        public static ScreenOrientation orientation;
    }

    public class Material : Object { }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientLight, fogColor;
        public static float fogDensity;
    }

    public class Light : Behaviour { public Color color; }

    public class Camera : Behaviour
    {
        /// <summary>The camera on the active object tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    /// <summary>A body that a force moves in a straight line, until it is kinematic.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public void AddRelativeForce(Vector3 force) { if (!isKinematic) velocity += transform.rotation * force * Time.deltaTime; }
        internal override void EngineStep() { if (!isKinematic) transform.position += velocity * Time.deltaTime; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log("audio: " + clip.name);
    }

    public class AnimationClip : Object { public float length; }

    public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips = new AnimationClip[0]; }

    public struct AnimatorStateInfo
    {
        internal string state, state_tag;
        public bool IsName(string name) => state == name;
        public bool IsTag(string tag) => state_tag == tag;
    }

    /// <summary>
    /// Parameters and the current state only. The states belong to an animation controller asset
    /// that is not here: the host plays a state, with its tag, as the controller would.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        AnimatorStateInfo current;
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0f;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => current;
        public void Play(string stateName, string tag = "") => current = new AnimatorStateInfo { state = stateName, state_tag = tag };
    }

    public class AnimationState { public string name; public float length, speed = 1f; }

    /// <summary>Legacy animation: named clips with length and speed, the one playing by name.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string playing;
        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : null;
        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { name = newName, length = clip.length };
        public void CrossFade(string animation, float fadeLength) => playing = animation;
        public void Stop() => playing = null;
    }
}

namespace UnityEngine.SceneManagement { }
namespace UnityEngine.Advertisements { }
