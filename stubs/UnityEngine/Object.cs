// Plain stand-in for the Unity engine: objects, game objects, components and Instantiate.
// Nothing is drawn; Engine.cs runs the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in the engine, an object of a replaced scene compares equal to null.
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (IsNull(a) && IsNull(b)); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        internal Object Copy() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<object, object>();
            GameObject root = Engine.Clone(original is Component c ? c.gameObject : original as GameObject, null, map);
            foreach (object copy in map.Values)
            {
                if (copy is Component component && !(copy is Transform))
                {
                    Engine.Remap(component, map);
                }
            }
            Engine.Wake(root);
            return (T)map[original];
        }

        public static T FindObjectOfType<T>() where T : Object { return Engine.Live().OfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Live().OfType<T>().ToArray(); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool inScene { get { return !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.inScene); } }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            if (!value)
            {
                Engine.Sleep(this);
            }
            activeSelf = value;
            if (value)
            {
                Engine.Wake(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            Engine.FillLists(component);
            components.Add(component);
            Engine.Wake(this, component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public static GameObject Find(string name) { return Engine.Scene().FirstOrDefault(g => g.name == name); }

        public static GameObject FindGameObjectWithTag(string tag) { return Engine.Scene().FirstOrDefault(g => g.tag == tag); }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>()
        {
            return Engine.Tree(gameObject).Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(System.Collections.IEnumerator routine) { Engine.StartCoroutine(routine); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 euler;

        /// <summary>
        /// Position is a plain stored value in this stub, so moving a parent leaves its children
        /// where they were, unlike Unity, where children move with their parent.
        /// </summary>
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        public Quaternion rotation { get { return Quaternion.Euler(euler.x, euler.y, euler.z); } set { euler = value.euler; } }
        public Vector3 eulerAngles { get { return new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)); } set { euler = value; } }

        /// <summary>
        /// This stub adds the angles to the stored Euler angles, unlike Unity, which composes the
        /// rotation as a quaternion.
        /// </summary>
        public void Rotate(float x, float y, float z) { euler += new Vector3(x, y, z); }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>
        /// Only direct children are matched here, by exact name, unlike Unity, which also accepts a
        /// path such as "a/b" to reach deeper children.
        /// </summary>
        public Transform Find(string childName) { return children.Find(c => c.name == childName); }

        private static float Wrap(float angle) { return (angle % 360 + 360) % 360; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            T instance = new T();
            Engine.FillLists(instance);
            return instance;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// Both bounds are dropped in this stub, whereas Unity keeps them in the attribute's min
        /// and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}
