// Plain stand-in for the Unity engine's media, UI, resources and device bridge: nothing is drawn,
// played or sent; each keeps what it is given so that the scripts and tests can read it back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public class Camera : Component { }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
    }

    public class SpriteMask : Component
    {
        public Sprite sprite;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips;
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetTrigger(string name) { values[name] = 1; }
        public void SetInteger(string name, int value) { values[name] = value; }

        /// <summary>
        /// A trigger that was set reads as true.
        /// </summary>
        public bool GetBool(string name) { return GetInteger(name) != 0; }
        public int GetInteger(string name) { return values.TryGetValue(name, out int value) ? value : 0; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    /// <summary>
    /// Stands in for the phone's Java bridge: it reaches one activity, which logs every call and
    /// keeps it in calls.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> calls = new List<string>();

        public void Dispose() { }

        public T Call<T>(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args) + ")";
            Debug.Log("Android activity: " + call);
            calls.Add(call);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private static readonly AndroidJavaObject currentActivity = new AndroidJavaObject();

        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) { return (T)(object)currentActivity; }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

        public static T FromJson<T>(string json)
        {
            T o = JsonSerializer.Deserialize<T>(json, options);
            Engine.FillLists(o);
            return o;
        }
    }

    /// <summary>
    /// Loads Resources/path.json beside the program; null when there is none.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? JsonUtility.FromJson<T>(File.ReadAllText(file)) : null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Toggle : Component
    {
        private bool on;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public class ToggleEvent
        {
            private Action<bool> listeners;

            public void AddListener(Action<bool> listener) { listeners += listener; }
            public void Invoke(bool value) { listeners?.Invoke(value); }
        }
    }
}
