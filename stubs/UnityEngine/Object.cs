// Stand-in for the Unity engine's object model: objects, components, the transform hierarchy and the
// MonoBehaviour messages, with prefab cloning and deferred destruction. Not Unity's code: only what
// this game and its host program call.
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

        /// <summary>
        /// Copies the prefab's objects and components with its settings; references inside the prefab
        /// point at the copies. The copy gets Awake and OnEnable now and Start in the next step.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject clone = original.Copy(copies);
            foreach (Component component in copies.Values.OfType<Component>())
            {
                component.Remap(copies);
            }
            clone.name = original.name + "(Clone)";
            clone.transform.SetParent(parent);
            if (parent == null)
            {
                EngineLoop.SceneRoots.Add(clone);
            }
            EngineLoop.Awaken(clone);
            return clone;
        }

        /// <summary>
        /// Takes effect at the end of the step. This game destroys only GameObjects.
        /// </summary>
        public static void Destroy(Object obj) { EngineLoop.Destroyed.Add((GameObject)obj); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool IsDestroyed;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)Components[0];

        public T GetComponent<T>() { return Components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            Components.Add(component);
            return component;
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name);
            copy.Components.Clear();
            copies[this] = copy;
            foreach (Component component in Components)
            {
                Component clone = component.Clone();
                clone.gameObject = copy;
                copy.Components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Copy(copies).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal virtual Component Clone() { return (Component)MemberwiseClone(); }

        /// <summary>
        /// Points each field that holds an object of the copied prefab at that object's copy.
        /// </summary>
        internal void Remap(Dictionary<Object, Object> copies)
        {
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(this) is Object value && copies.TryGetValue(value, out Object copy))
                    {
                        field.SetValue(this, copy);
                    }
                }
            }
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Calls a message such as Start by its name, private or not, as Unity does; what it throws is
        /// logged.
        /// </summary>
        internal void Send(string message)
        {
            MethodInfo method = null;
            for (Type type = GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            }
            try
            {
                method?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        private List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; private set; }
        public Transform parent { get; private set; }

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>
        /// Adds to the Euler angles, which is exact for a turn about one of the three axes.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) { localEulerAngles += axis * angle; }

        public IEnumerator GetEnumerator() { return children.GetEnumerator(); }

        internal override Component Clone()
        {
            Transform clone = (Transform)base.Clone();
            clone.children = new List<Transform>();
            clone.parent = null;
            return clone;
        }
    }
}
