// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): only the members that the app's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal bool destroyed;

        public static implicit operator bool(Object o) => !IsNull(o);

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object o) => base.Equals(o);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => (object)o == null || o.destroyed;

        public static void Destroy(Object obj)
        {
            if (obj) Engine.destroyQueue.Add(obj);
        }

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent);

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.all.Where(g => g.activeInHierarchy).Reverse()
                .SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.components.Where(type.IsInstanceOfType).ToArray<Object>()).ToArray();
            var array = Array.CreateInstance(type, found.Length);
            Array.Copy(found, array, found.Length);
            return (Object[])array;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, keep, hidden;

        public bool activeSelf { get; internal set; } = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.loadingAsset;
            // Every object here gets a RectTransform as its first component, so transform is
            // always a RectTransform, where Unity gives objects outside a UI a plain Transform.
            components.Add(new RectTransform { gameObject = this });
            if (!isAsset) Engine.all.Add(this);
        }

        public GameObject gameObject => this;

        public Transform transform => (Transform)components[0];

        public bool activeInHierarchy => !isAsset && !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var before = Engine.Subtree(this).Where(g => g.activeInHierarchy).ToList();
            activeSelf = value;
            if (value) Engine.Wake(Engine.Subtree(this).Where(g => g.activeInHierarchy && !before.Contains(g)), false);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            Engine.Subtree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) Engine.Wake(new[] { this }, true);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it runs no OnEnable or OnDisable, as Unity's property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time, repeat = -1 });

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get; private set; }

        internal void SetParent(Transform value)
        {
            parent?.children.Remove(this);
            parent = value;
            value?.children.Add(this);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t?.children.FirstOrDefault(c => c.name == part);
            }
            return t;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        /// <summary>Adds the angles to the local rotation: there is no renderer, so no quaternions are kept.</summary>
        public void Rotate(Vector3 eulers) => localEulerAngles += eulers;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// Read and written as the x and y of localPosition, with no anchors or pivot, which
        /// Unity's RectTransform takes into account.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
