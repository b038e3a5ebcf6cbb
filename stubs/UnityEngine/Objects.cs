// Stand-in for the Unity engine, not the engine itself: objects, components and transforms, with
// only the members that the game's scripts and scene call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Copies the object with its components' field values and its children.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Component fields are copied as they are, so a field pointing into the original's
            // hierarchy still points there. Unity repoints such a field at the matching part of
            // the copy.
            GameObject copy = original.Copy();
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            return copy;
        }

        // The object leaves the scene at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be passed here: a component fails the cast, while Unity's
            // Destroy accepts it and removes just that component.
            Engine.Destroy((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        internal IEnumerable<T> GetComponents<T>() => activeInHierarchy ? components.OfType<T>() : Enumerable.Empty<T>();

        // Also adds the components that a [RequireComponent] names.
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(c => required.type.IsInstanceOfType(c)))
                {
                    AddComponent(required.type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.CompareTag(tag));
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Where(c => c != transform))
            {
                Component clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Copy().transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs to the first yield at once.
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing, whereas Unity's StartCoroutine returns a Coroutine handle.
            Engine.StartCoroutine(this, routine);
        }

        internal override Component Clone()
        {
            MonoBehaviour clone = (MonoBehaviour)base.Clone();
            clone.started = false;
            return clone;
        }
    }

    // Position, rotation and scale; a child follows its parent's position and rotation.
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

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

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            // A parent's scale is not applied, unlike in Unity. A child at local (1, 0, 0) under a
            // parent scaled by 5 sits 1 unit away here and 5 in Unity.
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 right => rotation * Vector3.right;

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation *= Quaternion.Euler(eulers);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localRotation *= Quaternion.AngleAxis(angle, axis);
        }

        // Turns forward toward the target with no roll.
        public void LookAt(Transform target)
        {
            Vector3 f = (target.position - position).normalized;
            float pitch = -MathF.Asin(Math.Clamp(f.y, -1f, 1f)) * 180f / MathF.PI;
            Quaternion look = Quaternion.Euler(pitch, MathF.Atan2(f.x, f.z) * 180f / MathF.PI, 0f);
            localRotation = parent == null ? look : Quaternion.Inverse(parent.rotation) * look;
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
