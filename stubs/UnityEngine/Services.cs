// Stand-in for the Unity engine's services: Time, Input, Application, PlayerPrefs, Debug, Resources and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// The simulated length of one frame; the fixed step is the same, so each frame runs one
        /// FixedUpdate while time runs at full speed.
        /// </summary>
        public const float frameStep = 0.02f;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = frameStep;
        public static float deltaTime { get; internal set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            time += deltaTime;
            // Counts simulated frame time, where Unity's realtimeSinceStartup follows the wall
            // clock.
            realtimeSinceStartup += dt;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            time = realtimeSinceStartup = deltaTime = 0;
        }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        /// <summary>
        /// Fed by the host: a key goes down, and stays held until released.
        /// </summary>
        public static void Press(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (held.Remove(key)) up.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
        }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Fixed answers: the platform always reads LinuxPlayer and the network is always
        /// reachable, unlike Unity, which reports the real device.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isPlaying { get { return true; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        /// <summary>
        /// The folder named by UNITY_PERSISTENT_DATA_PATH, else a folder in the user's home.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".racegame");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            // Only logs and raises EngineLoop.QuitRequested, where Unity's player shuts down.
            EngineLoop.QuitRequested = true;
        }
    }

    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, JToken> values = new Dictionary<string, JToken>();

        static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, JToken> Values
        {
            get
            {
                if (loadedFrom != file)
                {
                    loadedFrom = file;
                    values = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(file)) : new Dictionary<string, JToken>();
                }
                return values;
            }
        }

        static void Set(string key, JToken value)
        {
            Values[key] = value;
            // Every set rewrites the whole file at once, whereas Unity holds changes until
            // PlayerPrefs.Save or quitting.
            File.WriteAllText(file, JsonConvert.SerializeObject(values, Formatting.Indented));
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out JToken v) && v.Type == JTokenType.Integer ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static float GetFloat(string key, float defaultValue = 0) { return Values.TryGetValue(key, out JToken v) && v.Type == JTokenType.Float ? (float)v : defaultValue; }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out JToken v) && v.Type == JTokenType.String ? (string)v : defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            Values.Clear();
            if (File.Exists(file)) File.Delete(file);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>
    /// Reads the Resources folder beside the build output: a .txt file is a TextAsset, and a .asset
    /// file holds one asset's fields as JSON, where a name stands for a blank art placeholder.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        static string root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path)
        {
            string file = Path.Combine(root, path + ".txt");
            // Only .txt files load, as TextAsset, and any other path gives null here, unlike
            // Unity, which loads every asset type.
            if (!File.Exists(file)) return null;
            if (!loaded.TryGetValue(file, out Object asset))
            {
                asset = loaded[file] = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            return asset;
        }

        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Path.Combine(root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            var list = new List<Object>();
            foreach (string file in Directory.GetFiles(dir, "*.asset").OrderBy(f => f, StringComparer.Ordinal))
            {
                if (!loaded.TryGetValue(file, out Object asset))
                {
                    asset = ScriptableObject.CreateInstance(type);
                    // Object references in the JSON become new placeholders named by the string,
                    // never links to real assets as in Unity; each .asset file is built once and
                    // then served from the cache.
                    JsonConvert.PopulateObject(File.ReadAllText(file), asset, new JsonSerializerSettings { Converters = { new PlaceholderConverter() } });
                    asset.name = Path.GetFileNameWithoutExtension(file);
                    loaded[file] = asset;
                }
                list.Add(asset);
            }
            return list.ToArray();
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            // Searches only EngineLoop.Objects, unlike Unity, which also returns assets and other
            // loaded objects.
            return EngineLoop.Objects.OfType<T>().ToArray();
        }

        class PlaceholderConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.Value == null) return null;
                Object placeholder = (Object)Activator.CreateInstance(objectType, true);
                placeholder.name = (string)reader.Value;
                return placeholder;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { writer.WriteValue(((Object)value).name); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scenes are registered by the host, each with the code that builds its objects; index is the
    /// order of registration.
    /// </summary>
    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<AsyncOperation> pending = new List<AsyncOperation>();
        static Scene active = new Scene { name = "", buildIndex = -1 };

        public static int sceneCountInBuildSettings { get { return scenes.Count; } }

        public static void Register(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static Scene GetActiveScene() { return active; }

        public static int IndexOf(string name) { return scenes.FindIndex(s => s.Key == name); }

        public static void LoadScene(int sceneBuildIndex) { LoadSceneAsync(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            int index = IndexOf(sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            return LoadSceneAsync(index);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
                return null;
            }
            var op = new AsyncOperation { sceneIndex = sceneBuildIndex };
            pending.Add(op);
            return op;
        }

        internal static void Build(int index)
        {
            active = new Scene { name = scenes[index].Key, buildIndex = index };
            scenes[index].Value();
        }

        /// <summary>
        /// At the end of a frame a load reaches 0.9; one allowed to activate then loads.
        /// </summary>
        internal static void EndFrame()
        {
            foreach (AsyncOperation op in pending.ToArray())
            {
                // Progress jumps straight to 0.9 at the first frame end, where Unity's rises as
                // the scene loads.
                if (op.progress < 0.9f) op.progress = 0.9f;
                if (!op.allowSceneActivation) continue;
                pending.Remove(op);
                EngineLoop.LoadSceneNow(op.sceneIndex);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        internal static void ResetLoads()
        {
            pending.Clear();
            active = new Scene { name = "", buildIndex = -1 };
        }
    }
}
