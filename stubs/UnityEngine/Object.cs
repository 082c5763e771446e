// Stand-in for the Unity engine (Unity is not rebuilt): objects, components and behaviours.
// Destroy takes effect at once and calls OnDestroy; == then treats the destroyed object as null.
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

        public string name { get; set; }

        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                obj.OnDestroyed();
            }
        }

        internal virtual void OnDestroyed()
        {
            destroyed = true;
        }

        private static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object obj && this == obj;

        public override int GetHashCode() => base.GetHashCode();
    }

    /// <summary>
    /// Unlike Unity, where a component's name is its GameObject's name, here name is the
    /// component's own property and stays null unless set.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal override void OnDestroyed()
        {
            base.OnDestroyed();
            gameObject.components.Remove(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the routine through at once, nested routines included.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                if (routine.Current is IEnumerator nested)
                {
                    StartCoroutine(nested);
                }
            }
        }

        /// <summary>Calls the engine message of that name when the behaviour has one, as Unity does.</summary>
        internal void Send(string message)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null)
                {
                    ((Action)method.CreateDelegate(typeof(Action), this))();
                    return;
                }
            }
        }

        internal override void OnDestroyed()
        {
            base.OnDestroyed();
            Send("OnDestroy");
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Unlike Unity, which sends Awake and OnEnable to a new ScriptableObject, this only runs
        /// the parameterless constructor.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type);
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }

        public Vector2 sizeDelta { get; set; }
    }

    public class GameObject : Object
    {
        /// <summary>The objects of the scene that are not destroyed, in the order they were made.</summary>
        internal static readonly List<GameObject> live = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            live.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Unlike Unity, no mesh, renderer or collider is added: the object gets only a Transform
        /// and the type's name.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type) => new GameObject(type.ToString());

        public static GameObject Find(string name) => live.FirstOrDefault(obj => obj.activeSelf && obj.name == name);

        public void SetActive(bool value)
        {
            // Unlike Unity, changing the flag sends no OnEnable or OnDisable to the behaviours.
            activeSelf = value;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        private Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type requiredType in required.types.Where(t => !components.Any(t.IsInstanceOfType)))
                {
                    AddComponent(requiredType);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            if (component is Transform newTransform)
            {
                // A RectTransform takes the place of the plain Transform, as in Unity.
                components.Remove(transform);
                transform = newTransform;
            }
            components.Add(component);
            (component as MonoBehaviour)?.Send("Awake");
            return component;
        }

        internal List<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>().ToList();

        internal override void OnDestroyed()
        {
            base.OnDestroyed();
            live.Remove(this);
            foreach (Component component in components.ToList())
            {
                Destroy(component);
            }
        }
    }
}
