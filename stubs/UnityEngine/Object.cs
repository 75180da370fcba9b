// A stand-in for Unity: objects and components, with only the members the project calls. The
// engine's messages (Awake, OnEnable, Start, Update, OnDestroy) are methods found by name.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private bool _destroyed;

        public static implicit operator bool(Object obj) => obj is object && !obj._destroyed;

        /// <summary>
        /// Destruction is immediate here and OnDisable is never called, unlike Unity, which defers
        /// it to the frame's end.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                foreach (Component component in gameObject._components)
                {
                    Call(component, "OnDestroy");
                    component._destroyed = true;
                }
            }
            obj._destroyed = true;
        }

        internal static void Call(object target, string methodName) =>
            target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();

        public GameObject(string name) { }

        /// <summary>
        /// Start is never called here, unlike Unity, which calls it before the first Update.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            _components.Add(component);
            Call(component, "Awake");
            Call(component, "OnEnable");
            return component;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName)
        {
            foreach (Component component in _components.ToArray()) Call(component, methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }
}
