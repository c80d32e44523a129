// Stand-in for the Unity engine's UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour,
// ScriptableObject, Transform and RectTransform (not Unity's code): written from the game's calls.
// Destroyed objects compare equal to null; lifecycle and timing live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object other) => this == (other as Object);

        public override int GetHashCode() => id;

        public static T Instantiate<T>(T original) where T : Object
            => Engine.Instantiate(original, null, false, Vector3.zero);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
            => Engine.Instantiate(original, parent, false, Vector3.zero);

        /// <summary>
        /// The rotation argument is ignored here, while Unity gives the copy that rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Engine.Instantiate(original, null, true, position);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => Engine.Instantiate(original, parent, true, position);

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        /// <summary>
        /// The root of any object passed is kept, child or not; Unity keeps only root objects and
        /// warns for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!(go is null))
            {
                go.Root.gameObject.keep = true;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool template;
        internal bool keep;
        /// <summary>
        /// Any string can be set as the tag here; Unity throws for a tag the project does not
        /// define.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            Attach(new Transform());
        }

        public Transform transform => (Transform)components[0];

        public bool activeSelf => active;

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parentTransform;
                return active && (parent is null || parent.gameObject.activeInHierarchy);
            }
        }

        internal Transform Root
        {
            get
            {
                Transform t = transform;
                while (!(t.parentTransform is null))
                {
                    t = t.parentTransform;
                }
                return t;
            }
        }

        internal bool IsTemplate => Root.gameObject.template;

        public void SetActive(bool value) => Engine.SetActive(this, value);

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            if (c is Transform t)
            {
                ReplaceTransform(t);
                return c;
            }
            Attach(c);
            Engine.Added(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is BoxCollider2D box)
            {
                Engine.colliders.Add(box);
            }
            else if (c is Rigidbody2D body)
            {
                Engine.bodies.Add(body);
            }
            else if (c is Camera cam)
            {
                Engine.cameras.Add(cam);
            }
        }

        // A RectTransform takes the place of the Transform, keeping position, scale, parent and children.
        internal void ReplaceTransform(Transform t)
        {
            Transform old = transform;
            t.go = this;
            t.localPosition = old.localPosition;
            t.localScale = old.localScale;
            t.parentTransform = old.parentTransform;
            t.children.AddRange(old.children);
            foreach (Transform child in t.children)
            {
                child.parentTransform = t;
            }
            if (!(t.parentTransform is null))
            {
                List<Transform> siblings = t.parentTransform.children;
                siblings[siblings.IndexOf(old)] = t;
            }
            components[0] = t;
            old.destroyed = true;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        internal bool live;
        internal bool started;

        public GameObject gameObject => go;

        public Transform transform => go.transform;

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public T GetComponent<T>() => go.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        internal bool isOn = true;

        public bool enabled
        {
            get { return isOn; }
            set { Engine.SetEnabled(this, value); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in Engine.coroutines)
            {
                if (co.owner == this && ReferenceEquals(co.routine, routine))
                {
                    co.done = true;
                }
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T so = Activator.CreateInstance<T>();
            so.name = typeof(T).Name;
            return so;
        }
    }

    // No rotation: world position = parent position + parent lossy scale * local position.
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get
            {
                if (parentTransform is null)
                {
                    return localPosition;
                }
                return parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
            }
            set
            {
                if (parentTransform is null)
                {
                    localPosition = value;
                    return;
                }
                localPosition = Divide(value - parentTransform.position, parentTransform.lossyScale);
            }
        }

        public Vector3 lossyScale
            => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        /// <summary>
        /// Read-only here, whereas Unity's Transform.parent can also be set.
        /// </summary>
        public Transform parent => parentTransform;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            Vector3 scale = lossyScale;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                localScale = parent is null ? scale : Divide(scale, parent.lossyScale);
                position = world;
            }
        }

        public void Translate(Vector3 translation) => position += translation;

        static Vector3 Divide(Vector3 a, Vector3 b)
            => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}
