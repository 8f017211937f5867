// Stand-in for the Unity engine's built-in components and assets: Animator, renderers, Material, audio, Sprite, Texture2D, Camera, Gizmos and the Android bridge; art is a blank placeholder with a name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps its parameters and the state last played.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string playing;

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0f; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }
        /// <summary>
        /// The trigger stays true until something sets it otherwise. Unity resets a trigger once a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { playing = stateName + "@" + normalizedTime; }
        public void Play(int stateNameHash) { playing = "state " + stateNameHash; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(Material source) { name = source.name; color = source.color; }
        Material() { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        [NonSerialized] bool ownMaterial;

        /// <summary>
        /// Reading it gives this renderer its own copy of the shared material.
        /// </summary>
        public Material material
        {
            get
            {
                if (!ownMaterial && sharedMaterial != null)
                {
                    sharedMaterial = new Material(sharedMaterial);
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                ownMaterial = false;
            }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class AudioClip : Object { }

    /// <summary>
    /// Keeps the names of the clips it played.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public readonly List<string> played = new List<string>();
        public void Play() { played.Add(clip == null ? "" : clip.name); }
        public void PlayOneShot(AudioClip clip) { played.Add(clip == null ? "" : clip.name); }
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>
        /// Takes the size from a PNG or JPEG header; other data leaves the texture as it was.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                return true;
            }
            for (int i = 2; data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length;)
            {
                if (data[i] != 0xFF) return false;
                byte marker = data[i + 1];
                if (marker >= 0xC0 && marker <= 0xC3)
                {
                    height = (data[i + 5] << 8) | data[i + 6];
                    width = (data[i + 7] << 8) | data[i + 8];
                    return true;
                }
                i += 2 + ((data[i + 2] << 8) | data[i + 3]);
            }
            return false;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture.name };
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); } }
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// Draws nothing in this stub. Unity draws the ray in the Scene view while gizmos are
        /// shown.
        /// </summary>
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }

    /// <summary>
    /// The Android bridge: no device is here, so each call is logged and answers a default.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string methodName, params object[] args) { Debug.Log("Android " + className + "." + methodName); }
        public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return default(T); }
        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Call<T>(methodName, args); }
        public T GetStatic<T>(string fieldName) { Debug.Log("Android " + className + "." + fieldName); return default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// Keeps the exposed parameters set on it, in decibels.
    /// </summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        /// <summary>
        /// Only a value set through SetFloat is found here. Unity's GetFloat also returns true for
        /// an exposed parameter that was never set, giving the mixer's own value.
        /// </summary>
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}
