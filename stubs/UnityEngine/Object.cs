// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and the
// MonoBehaviour messages the game's scripts use. Not Unity itself; Engine (Engine.cs) runs it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName = "";
        public virtual string name { get { return objName; } set { objName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Returns the name alone, while Unity's Object.ToString appends the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj, float t = 0) { Engine.ScheduleDestroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }
        public static Object Instantiate(Object original) { return Engine.Instantiate(original); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Engine.Instantiate(original);
            Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
            t.position = position;
            t.rotation = rotation;
            return o;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, dontDestroy, building;
        internal string prefabPath;
        public string tag = "Untagged";
        public Transform transform { get; internal set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (!asset) Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!active || prefabPath != null) return false;
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            bool now = activeInHierarchy;
            if (!was && now) Engine.Activate(this);
            if (was && !now) Engine.Deactivate(this);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            Engine.FillSerializedDefaults(c);
            if (c is Transform t)
            {
                transform.MoveTo(t);
                components[0] = t;
                transform = t;
                return t;
            }
            components.Add(c);
            if (!building && activeInHierarchy) Engine.Awaken(c);
            return c;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b) Engine.Send(b, methodName, value == null ? new object[0] : new[] { value });
        }

        /// <summary>Finds an active object by name, or by a path from a scene root.</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject r in Engine.Roots())
                    if (r.name == parts[0] && r.activeInHierarchy)
                    {
                        Transform t = r.transform.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            foreach (GameObject g in Engine.objects)
                if (g && g.name == name && g.activeInHierarchy) return g;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here is a plain flag and sends no OnEnable or OnDisable message, unlike
        /// Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Call(this, methodName, Time.time + time)); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(c => c.target == this && c.method == methodName); }
        public bool IsInvoking(string methodName) { return Engine.invokes.Exists(c => c.target == this && c.method == methodName); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>
        /// Kept on each transform alone and never combined with the parent's, whereas Unity's
        /// rotation is the world rotation.
        /// </summary>
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Transform parent { get { return parentTransform; } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 position
        {
            // World position is just the sum of the local positions up the chain, with the
            // parents' rotation and scale ignored, unlike Unity.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 up
        {
            // Only the z Euler angle is used, so this and right hold for turns in the 2D plane,
            // whereas Unity applies the full 3D rotation.
            get { float a = rotation.eulerAngles.z * Mathf.Deg2Rad; return new Vector3(-Mathf.Sin(a), Mathf.Cos(a), 0); }
        }
        public Vector3 right
        {
            get { float a = rotation.eulerAngles.z * Mathf.Deg2Rad; return new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0); }
        }
        /// <summary>
        /// Adds to the stored Euler angles rather than composing rotations, so it matches Unity's
        /// turn only for a single axis.
        /// </summary>
        public void Rotate(float x, float y, float z) { rotation = Quaternion.Euler(rotation.eulerAngles + new Vector3(x, y, z)); }

        public void SetParent(Transform p) { SetParent(p, true); }
        /// <summary>
        /// With worldPositionStays only the world position is kept; rotation and scale are left as
        /// they are, where Unity keeps all three.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        /// <summary>Hands this transform's place in the hierarchy to another (AddComponent of a RectTransform).</summary>
        internal void MoveTo(Transform t)
        {
            t.localPosition = localPosition;
            t.localScale = localScale;
            t.rotation = rotation;
            t.parentTransform = parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = t;
            t.children = children;
            foreach (Transform c in children) c.parentTransform = t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class Coroutine { }
    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public virtual bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
