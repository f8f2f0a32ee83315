// Stand-in for the Unity engine's services: time, logging, the application, saved preferences,
// JSON, scene loading, sound, sprites and the animator.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
        public static float time { get { return (float)Engine.time; } }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) { Application.Tell(message + "", LogType.Log); }
        public static void LogError(object message) { Application.Tell(message + "", LogType.Error); }
        public static void LogException(Exception e) { Application.Tell(e.ToString(), LogType.Exception); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        // Set by the host: where the game keeps its files.
        public static string persistentDataPath = ".";

        internal static void Tell(string message, LogType type) { logMessageReceived?.Invoke(message, "", type); }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    // Keeps its floats in a file under Application.persistentDataPath.
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, float> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, float> Values()
        {
            if (loadedFrom != FilePath)
            {
                loadedFrom = FilePath;
                values = File.Exists(FilePath)
                    ? JsonSerializer.Deserialize<Dictionary<string, float>>(File.ReadAllText(FilePath))
                    : new Dictionary<string, float>();
            }
            return values;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values().TryGetValue(key, out float v) ? v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Values()[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
    }

    // Writes and reads an object's public fields.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    // Progress reaches 0.9 and waits there while allowSceneActivation is false; then the scene loads.
    public class AsyncOperation
    {
        internal int scene;
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;

        internal void Advance()
        {
            if (progress < 0.9f) progress = Math.Min(0.9f, progress + 0.3f);
            else if (allowSceneActivation)
            {
                progress = 1f;
                isDone = true;
                Engine.loading.Remove(this);
                Engine.sceneToLoad = scene;
            }
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    // Plays its clip: isPlaying until Stop or until the clip's length has passed.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        double endsAt = -1;

        public bool isPlaying { get { return Engine.realTime < endsAt; } }
        public void Play() { endsAt = clip == null ? -1 : Engine.realTime + clip.length; }
        public void Stop() { endsAt = -1; }
    }

    // Keeps its parameters. Animation events are the clips' part: the host ties a function to a
    // parameter, and the function is sent when a bool parameter turns true or a trigger is set.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly List<(string parameter, string function)> events = new List<(string, string)>();
        readonly List<string> finalStates = new List<string>();

        public void AddEvent(string parameter, string function) { events.Add((parameter, function)); }
        // A bool that the host ties to a state with no way out (death): while it holds, no clip plays.
        public void AddFinalState(string parameter) { finalStates.Add(parameter); }

        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; Fire(name); }
        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            parameters[name] = value;
            if (value && !was) Fire(name);
        }

        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0f; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }

        void Fire(string parameter)
        {
            if (finalStates.Any(GetBool)) return;
            foreach (var e in events.Where(e => e.parameter == parameter).ToList()) SendMessage(e.function);
        }
    }
}

namespace UnityEngine.Audio
{
    // Keeps its exposed floats.
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> exposed;
        public AudioMixer(params string[] names) { exposed = names.ToDictionary(n => n, n => 0f); }

        public bool SetFloat(string name, float value)
        {
            if (!exposed.ContainsKey(name)) return false;
            exposed[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) { return exposed.TryGetValue(name, out value); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    // A load happens at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(int index) { Engine.sceneToLoad = index; }
        public static void LoadScene(string name) { LoadScene(Engine.SceneIndex(name)); }
        public static Scene GetActiveScene() { return new Scene { name = Engine.SceneName(Engine.sceneIndex), buildIndex = Engine.sceneIndex }; }

        public static AsyncOperation LoadSceneAsync(int index)
        {
            AsyncOperation op = new AsyncOperation { scene = index };
            Engine.loading.Add(op);
            return op;
        }
    }
}

// Only imported by the scripts; a namespace needs one type to exist.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}
