// A stand-in for the Unity engine, not the engine: objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        /// <summary>A component's name is its GameObject's, as in Unity.</summary>
        public string name
        {
            get { return this is Component c && c.gameObject != null ? c.gameObject.name : objectName; }
            set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject clone = source.CloneTree(map, null);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var pair in map)
                if (pair.Value is Component c) Remap(c, map);
            Engine.Adopt(clone);
            return (Object)map[original];
        }

        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out object to)) f.SetValue(c, to);
                    else if (v is Object[] arr && arr.Length > 0)
                    {
                        var copy = (Object[])arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] != null && map.TryGetValue(copy[i], out object e)) copy[i] = (Object)e;
                        f.SetValue(c, copy);
                    }
                }
        }

        /// <summary>
        /// Marks objects destroyed at once, so they compare equal to null right after the call.
        /// Unity defers the actual destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
            else obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool prefab;
        private bool activeSelf = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Register(this);
        }

        public GameObject() : this("New Game Object") { }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool active
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.active); }
            set
            {
                if (activeSelf == value) return;
                activeSelf = value;
                if (value && active) Engine.Activated(this);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (c.GetType().Name == type && !c.destroyed) return c;
            return null;
        }

        /// <summary>
        /// Adds the component when the GameObject has none, so renderer, audio, camera and the like
        /// never give null in this stub. Unity's shortcut properties give null when the component
        /// is missing.
        /// </summary>
        internal T Shortcut<T>() where T : Component { return GetComponent<T>() ?? AddComponent<T>(); }

        public Renderer renderer { get { return Shortcut<Renderer>(); } }
        public Animation animation { get { return Shortcut<Animation>(); } }
        public AudioSource audio { get { return Shortcut<AudioSource>(); } }
        public GUIText guiText { get { return Shortcut<GUIText>(); } }
        public GUITexture guiTexture { get { return Shortcut<GUITexture>(); } }
        public Camera camera { get { return Shortcut<Camera>(); } }
        public ParticleEmitter particleEmitter { get { return Shortcut<ParticleEmitter>(); } }

        /// <summary>
        /// A tag that no active object carries gives null. Unity throws when the tag is not defined
        /// in its tag manager, which this stub does not check.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.Objects())
                if (go.tag == tag && go.active) return go;
            return null;
        }

        internal GameObject CloneTree(Dictionary<object, object> map, Transform parent)
        {
            var clone = (GameObject)MemberwiseClone();
            clone.components = new List<Component>();
            map[this] = clone;
            foreach (Component c in components)
            {
                Component cc = c.Clone();
                cc.gameObject = clone;
                clone.components.Add(cc);
                map[c] = cc;
            }
            clone.transform.children = new List<Transform>();
            clone.transform.parentTransform = parent;
            if (parent != null) parent.children.Add(clone.transform);
            foreach (Transform child in transform.children)
                child.gameObject.CloneTree(map, clone.transform);
            return clone;
        }

        internal void DestroyTree()
        {
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
            if (transform.parent != null) transform.parent.children.Remove(transform);
        }

        internal void RemoveComponent(Component c)
        {
            c.destroyed = true;
            components.Remove(c);
        }
    }

    public class Component : Object
    {
        private GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public Renderer renderer { get { return owner.renderer; } }
        public Animation animation { get { return owner.animation; } }
        public AudioSource audio { get { return owner.audio; } }
        public GUIText guiText { get { return owner.guiText; } }
        public GUITexture guiTexture { get { return owner.guiTexture; } }
        public Camera camera { get { return owner.camera; } }
        public ParticleEmitter particleEmitter { get { return owner.particleEmitter; } }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }

        internal virtual Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (value && this is MonoBehaviour mb && gameObject.active) Engine.Enabled(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public static void print(object message) { Debug.Log(message); }

        internal override Component Clone()
        {
            var c = (MonoBehaviour)base.Clone();
            c.awoken = c.started = false;
            return c;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = world;
            }
        }

        /// <summary>
        /// Only adds the parent's position. Parent rotation and scale are ignored in this stub,
        /// whereas Unity transforms localPosition through them.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(localEulerAngles); }
            set { localEulerAngles = value.eulerAngles; }
        }

        /// <summary>
        /// Unity composes the parent's and child's rotations as quaternions. Here their Euler
        /// angles are added per axis, which gives a different result once rotations about different
        /// axes are combined.
        /// </summary>
        public Quaternion rotation
        {
            get { return Quaternion.Euler(eulerAngles); }
            set { localEulerAngles = value.eulerAngles - (parentTransform == null ? Vector3.zero : parentTransform.eulerAngles); }
        }

        public Vector3 eulerAngles
        {
            get { return parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
        }

        /// <summary>
        /// Adds to the local Euler angles per axis, whereas Unity's Rotate composes the turn with
        /// the current rotation.
        /// </summary>
        public void Rotate(Vector3 eulers) { localEulerAngles = localEulerAngles + eulers; }

        internal override Component Clone()
        {
            var t = (Transform)base.Clone();
            return t;
        }
    }
}
