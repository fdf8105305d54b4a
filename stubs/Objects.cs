// Stand-in for the Unity engine, not the engine: objects, components and the messages that the
// engine sends them by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // Set when the object is removed at the end of a frame; from then on it compares equal to null.
        internal bool gone;
        internal virtual bool Gone => gone;

        /// <summary>
        /// This stub ignores the rotation. It copies components with MemberwiseClone rather than
        /// Unity's serialization, so an array or list field is shared between the copy and the
        /// original.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = new GameObject(source.name + "(Clone)", false) { tag = source.tag };
            copy.activeSelf = source.activeSelf;
            copy.transform.position = position;
            foreach (Component component in source.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                clone.awoken = clone.started = clone.destroyed = false;
                copy.components.Add(clone);
            }
            if (Host.building == null)
                copy.Wake();
            if (original is GameObject)
                return (T)(Object)copy;
            return (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
                gameObject.destroyed = true;
            else if (obj is Component component)
                component.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (a is null)
                return b is null || b.Gone;
            if (b is null)
                return a.Gone;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && Gone;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool woken, destroyed, template, kept;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool wake)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.objects.Add(this);
            if (Host.building != null)
                Host.building.Add(this);
            else
                woken = wake;
        }

        // Takes part in the frame loop and gets messages.
        internal bool Live => woken && !destroyed && !gone && !template && activeSelf;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (Live)
                component.Enable();
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// In this stub, deactivating sends no OnDisable, unlike Unity; reactivating does call
        /// OnEnable through Wake.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            if (Live)
                Wake();
        }

        internal void Wake()
        {
            woken = true;
            foreach (Component component in components.ToList())
                if (Live && !component.destroyed)
                    component.Enable();
        }

        /// <summary>
        /// In this stub, a missing receiver throws MissingMethodException, where Unity logs an
        /// error and goes on.
        /// </summary>
        public void SendMessage(string methodName, object value) => Message(methodName, value, true);

        public void SendMessage(string methodName, SendMessageOptions options) =>
            Message(methodName, null, options == SendMessageOptions.RequireReceiver);

        internal void Message(string methodName, object value, bool required = false)
        {
            bool received = false;
            foreach (Component component in components.ToList())
                if (component.Live)
                    received |= component.Receive(methodName, value);
            if (!received && required)
                throw new MissingMethodException($"SendMessage {methodName} has no receiver on {name}");
        }
    }

    public class Component : Object
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal bool awoken, started, destroyed;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        internal override bool Gone => gone || gameObject.gone;
        internal bool Live => awoken && !destroyed && !gone && gameObject.Live;

        // Awake the first time the component becomes live, then OnEnable.
        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Receive("Awake", null);
            }
            if (Live)
                Receive("OnEnable", null);
        }

        // Calls the method of that name whatever its access, as the engine does with its messages.
        internal bool Receive(string methodName, object value)
        {
            var key = (GetType(), methodName);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return false;
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            return true;
        }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Call(this, methodName, Host.time + time));

        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(c => c.who == this && c.method == methodName);

        public void StartCoroutine(IEnumerator routine) => Host.Resume(new Host.Routine { who = this, body = routine });
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : Attribute { }
}
