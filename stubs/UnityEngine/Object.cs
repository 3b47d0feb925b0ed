// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, MonoBehaviour, Transform),
// written from what the scripts in src/ call. It is not Unity: Host.cs plays the engine's part around it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public override string ToString() => name;

        /// <summary>False for null and for an object that has been destroyed.</summary>
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// Copies the whole hierarchy of a GameObject or of a component's GameObject, with every component's
        /// public field values; fields that pointed into the original's hierarchy point into the copy's.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, copies);
            // Only public instance fields are copied, unlike Unity, which also copies private
            // fields marked SerializeField.
            foreach (var pair in copies)
                if (pair.Key is Component from)
                    for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
                        foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                            field.SetValue(pair.Value, Remap(field.GetValue(from), copies));
            // The rotation argument is ignored; Unity applies it to the copy.
            copy.transform.position = position;
            Host.waking.AddRange(copies.Values.OfType<Component>());
            Host.Awaken();
            return (T)copies[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            copy.transform.position = source.transform.position;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (var component in source.components.Where(c => c is not Transform))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType());
                clone.gameObject = copy;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (var child in source.transform.children)
                Copy(child.gameObject, copies).transform.parent = copy.transform;
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o && copies.TryGetValue(o, out var copy))
                return copy;
            if (value is Object[] array)
            {
                var remapped = (Object[])array.Clone();
                for (int i = 0; i < remapped.Length; i++)
                    remapped[i] = (Object)Remap(remapped[i], copies);
                return remapped;
            }
            return value;
        }

        /// <summary>The object leaves at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj)
                Host.Destroy(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal bool prefab;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        internal bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        internal bool isPrefab => transform.parent ? transform.parent.gameObject.isPrefab : prefab;

        /// <summary>
        /// Only the flag changes; unlike Unity, no OnEnable or OnDisable is called.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Host.waking.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(go => go.tag == tag && Host.IsLive(go));

        /// <summary>Calls the named method, private or not, on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is skipped silently, where Unity's default logs an error
            // for a message with no receiver.
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
                Host.Call(script, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    }

    /// <summary>World position only; children move with their parent. No rotation.</summary>
    public class Transform : Component
    {
        Vector3 world;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => world;
            set => Move(value - world);
        }

        void Move(Vector3 delta)
        {
            world += delta;
            foreach (var child in children)
                child.Move(delta);
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
