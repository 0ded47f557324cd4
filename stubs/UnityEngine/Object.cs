// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, Behaviour): hierarchy, components, activation, Destroy with Unity's
// "destroyed equals null", Instantiate with reference remapping, FindObjectOfType and Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        internal int id = nextId++;
        internal static int NewId() { return nextId++; }
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null)) return;
            Engine.QueueDestroy(obj, t);
        }
        /// <summary>
        /// Empty body: nothing is marked, unlike Unity, which moves the object to a scene that
        /// survives scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent); }
        public static Object Instantiate(Object original) { return Engine.Clone(original, null); }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.SceneObjects().OfType<T>().FirstOrDefault(o => !(o is Component c) || c.gameObject.activeInHierarchy);
        }

        internal virtual void OnDestroyed() { }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        bool active = true;

        /// <summary>
        /// Any string can be stored here, unlike Unity, where setting a tag that is not defined in
        /// the tag manager throws.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.AssetMode;
            components.Add(new Transform { gameObjectRef = this });
            Engine.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed) return false;
                Transform p = transform.parent;
                return ReferenceEquals(p, null) || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.ActivationChanged(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectRef = this;
            if (c is RectTransform rect && !(components[0] is RectTransform))
            {
                // As in Unity, a RectTransform takes the place of the plain Transform.
                Transform old = transform;
                rect.localPosition = old.localPosition; rect.localRotation = old.localRotation; rect.localScale = old.localScale;
                rect.parentRef = old.parentRef;
                if (!ReferenceEquals(old.parentRef, null)) old.parentRef.children[old.parentRef.children.IndexOf(old)] = rect;
                foreach (var child in old.children) { child.parentRef = rect; rect.children.Add(child); }
                components[0] = rect;
                return rect;
            }
            Serialization.FillSerializedFields(c);
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        /// <summary>
        /// Only whole names match here, unlike Unity, where a name containing '/' is read as a path
        /// down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.SceneObjects().OfType<GameObject>().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal override void OnDestroyed()
        {
            foreach (var c in components) c.destroyed = true;
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectRef;
        public GameObject gameObject { get { return gameObjectRef; } }
        public Transform transform { get { return gameObjectRef.transform; } }
        public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }
        public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }
        public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }

        /// <summary>Called by the engine once a frame for engine components (trails and the like).</summary>
        internal virtual void EngineUpdate() { }
        internal Component ShallowCopy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Engine.EnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && gameObjectRef.activeInHierarchy; } }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentRef == null ? null : parentRef; }
            set { SetParent(value); }
        }

        /// <summary>
        /// World position and rotation are kept across the reparent, as with Unity's default
        /// SetParent, but localScale stays the same, so world scale changes under a scaled parent,
        /// while Unity adjusts localScale to keep it.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (!ReferenceEquals(parentRef, null)) parentRef.children.Remove(this);
            parentRef = newParent;
            if (!ReferenceEquals(newParent, null)) newParent.children.Add(this);
            position = pos;
            rotation = rot;
        }

        public int childCount { get { return children.Count(c => !c.destroyed); } }
        public Transform GetChild(int index) { return children.Where(c => !c.destroyed).ElementAt(index); }
        public IEnumerator GetEnumerator() { return children.Where(c => !c.destroyed).ToList().GetEnumerator(); }

        public Vector3 lossyScale { get { return ReferenceEquals(parentRef, null) ? localScale : Vector3.Scale(parentRef.lossyScale, localScale); } }

        public Vector3 position
        {
            get
            {
                if (ReferenceEquals(parentRef, null)) return localPosition;
                return parentRef.position + parentRef.rotation * Vector3.Scale(parentRef.lossyScale, localPosition);
            }
            set
            {
                if (ReferenceEquals(parentRef, null)) { localPosition = value; return; }
                Vector3 local = Quaternion.Inverse(parentRef.rotation) * (value - parentRef.position);
                Vector3 s = parentRef.lossyScale;
                localPosition = new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
            }
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Quaternion rotation
        {
            get { return ReferenceEquals(parentRef, null) ? localRotation : parentRef.rotation * localRotation; }
            set { localRotation = ReferenceEquals(parentRef, null) ? value : Quaternion.Inverse(parentRef.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Both get and set map straight to localPosition x and y, unlike Unity, where
        /// anchoredPosition is measured from the anchors and differs from localPosition unless they
        /// sit at the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
