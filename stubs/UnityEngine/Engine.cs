// Plain stand-in for the Unity engine's player loop, the host side that the engine hides: it loads a
// scene, sets serialized fields as a scene file would, runs frames, lifecycle calls and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private class Routine
        {
            public IEnumerator body;
            public float resumeAt;
            public int frame;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        /// <summary>
        /// Coroutines here are not tied to the object that started them and run until they finish
        /// or a scene loads. Unity, unlike this stub, stops a coroutine when its object is disabled
        /// or destroyed.
        /// </summary>
        private static readonly List<Routine> routines = new List<Routine>();
        private static bool loading;
        private static int frame;

        /// <summary>
        /// Disables and drops the current scene, lets build create the new one, then wakes it.
        /// </summary>
        public static void LoadScene(Action build)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList())
            {
                Sleep(go);
            }
            foreach (GameObject go in objects)
            {
                // The replaced scene's components get OnDisable but never OnDestroy here, unlike
                // Unity, which calls OnDestroy on each of them.
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects = new List<GameObject>();
            routines.Clear();
            loading = true;
            build();
            loading = false;
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList())
            {
                Wake(go);
            }
        }

        /// <summary>
        /// A prefab stays active but outside the scene; its clones are in the scene.
        /// </summary>
        public static void MarkPrefab(GameObject go) { go.prefab = true; }

        public static void SetField(Object target, string field, object value)
        {
            Fields(target.GetType()).First(f => f.Name == field).SetValue(target, value);
        }

        /// <summary>
        /// One frame: time advances, keys are pressed for this frame, then Start, Update and the
        /// coroutines whose wait is over.
        /// </summary>
        public static void Frame(float deltaTime, params KeyCode[] keys)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.keys = keys;
            List<Component> live = Live().ToList();
            foreach (Component c in live.Where(c => !c.started && Alive(c)))
            {
                c.started = true;
                Call(c, "Start");
            }
            foreach (Component c in live.Where(Alive))
            {
                Call(c, "Update");
            }
            foreach (Routine r in routines.Where(r => r.frame < frame && Time.time >= r.resumeAt).ToList())
            {
                Step(r);
            }
        }

        internal static IEnumerable<GameObject> Scene() { return objects.Where(g => g.activeInHierarchy && g.inScene); }

        internal static IEnumerable<Component> Live() { return Scene().SelectMany(g => g.components); }

        private static bool Alive(Component c) { return c.gameObject.activeInHierarchy && c.gameObject.inScene; }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            return new[] { root }.Concat(root.transform.children.SelectMany(c => Tree(c.gameObject)));
        }

        internal static void Wake(GameObject root)
        {
            foreach (GameObject go in Tree(root).ToList())
            {
                go.components.ToList().ForEach(c => Wake(go, c));
            }
        }

        internal static void Wake(GameObject go, Component c)
        {
            if (loading || !Alive(c))
            {
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            Call(c, "OnEnable");
        }

        internal static void Sleep(GameObject root)
        {
            foreach (Component c in Tree(root).SelectMany(g => g.components).Where(c => c.awoken && Alive(c)).ToList())
            {
                Call(c, "OnDisable");
            }
        }

        /// <summary>
        /// Calls the most derived method of that name, private ones included.
        /// </summary>
        private static void Call(Component c, string method)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, Members, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        internal static void StartCoroutine(IEnumerator body)
        {
            Routine r = new Routine { body = body };
            routines.Add(r);
            Step(r);
        }

        private static void Step(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            // Any yielded value other than WaitForSeconds resumes on the next frame here, even
            // another coroutine. Unity, unlike this stub, waits for a yielded coroutine to finish.
            r.resumeAt = Time.time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Members))
                {
                    yield return f;
                }
            }
        }

        /// <summary>
        /// A serialized field of a list type is never null.
        /// </summary>
        internal static void FillLists(object o)
        {
            foreach (FieldInfo f in Fields(o.GetType()))
            {
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(o) == null
                    && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(o, Activator.CreateInstance(f.FieldType));
                }
            }
        }

        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.position = source.transform.position;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.SetParent(parent);
            foreach (Component c in source.components)
            {
                Component k = (Component)c.Copy();
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.children)
            {
                Clone(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>
        /// Gives a copied component its own lists and points its references into the original at
        /// the copy's parts.
        /// </summary>
        internal static void Remap(Component c, Dictionary<object, object> map)
        {
            c.awoken = c.started = false;
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                object value = f.GetValue(c);
                if (value is IList list && value.GetType().IsGenericType)
                {
                    IList copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        copy.Add(item != null && map.TryGetValue(item, out object mapped) ? mapped : item);
                    }
                    f.SetValue(c, copy);
                }
                else if (value != null && map.TryGetValue(value, out object mapped))
                {
                    f.SetValue(c, mapped);
                }
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// This stub's KeyCode has only Escape, unlike Unity's, which names every key.
    /// </summary>
    public enum KeyCode { Escape }

    public static class Input
    {
        internal static KeyCode[] keys = new KeyCode[0];

        public static bool GetKeyDown(KeyCode key) { return Array.IndexOf(keys, key) >= 0; }
    }
}
