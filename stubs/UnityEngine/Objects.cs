// Stand-in for the Unity engine: objects, components, scripts, messages and transforms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Puts a copy of original and its components into the scene at position and rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.layer = original.layer;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }

        /// <summary>
        /// Removes the game object, and its children, from the scene at the end of the frame that
        /// lies t seconds of game time ahead.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            Engine.doomed.Add(new KeyValuePair<GameObject, int>((GameObject)obj, Engine.frame + (int)Math.Round(t / Time.deltaTime)));
        }
    }

    public class GameObject : Object
    {
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// A new object is part of the scene; a host keeps a prefab out by removing it from
        /// Engine.scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public static GameObject Find(string name) => Engine.scene.Find(g => g.name == name);

        /// <summary>
        /// Calls the method methodName, public or private, of every script on this object, with
        /// value where the method takes one.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!Send(methodName, value))
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal bool Send(string methodName, object value)
        {
            bool received = false;
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                received |= script.Call(methodName, value);
            }
            return received;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        internal bool Call(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return false;
            }
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            return true;
        }
    }

    /// <summary>
    /// Position and rotation, kept relative to parent so that children move and turn with it.
    /// </summary>
    public class Transform : Component
    {
        Transform _parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>
        /// Setting the parent keeps the object where it is in the world, as in Unity.
        /// </summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                _parent = value;
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
            set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        /// <summary>
        /// Setting it turns the object to face that way, level with the world's up; a zero
        /// vector leaves it as it is.
        /// </summary>
        public Vector3 forward
        {
            get => rotation * new Vector3(0, 0, 1);
            set
            {
                float length = value.magnitude;
                if (length > 0)
                {
                    float yaw = (float)(Math.Atan2(value.x, value.z) * 180 / Math.PI);
                    float pitch = (float)(-Math.Asin(Math.Clamp(value.y / length, -1f, 1f)) * 180 / Math.PI);
                    rotation = Quaternion.Euler(pitch, yaw, 0);
                }
            }
        }

        public Vector3 right => rotation * new Vector3(1, 0, 0);

        public Vector3 up => rotation * new Vector3(0, 1, 0);

        /// <summary>
        /// Turns about the object's own axes, in degrees.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = (localRotation * Quaternion.Euler(xAngle, yAngle, zAngle)).normalized;
        }
    }
}
