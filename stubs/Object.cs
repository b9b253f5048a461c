// Stand-in for the Unity engine, not the engine: scene objects, components and Instantiate, written
// from what the game's scripts call. There is no rendering and no solid collision.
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

        /// <summary>
        /// A destroyed object equals null, as in the engine.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aMissing = a is null || a.destroyed, bMissing = b is null || b.destroyed;
            return aMissing || bMissing ? aMissing && bMissing : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the whole hierarchy with each component and its serialized fields. References to
        /// objects inside the hierarchy point at their copies; others (clips, prefabs) stay shared.
        /// The copy is live in the scene and its Awake runs before this returns.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(original, null, copies);
            copy.name = original.name + "(Clone)";
            foreach (var pair in copies)
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, typeof(Component), copies);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Awake(copy.transform.GetComponentsInChildren<MonoBehaviour>());
            return copy;
        }

        static GameObject CopyHierarchy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.gameObject = copy;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in original.transform.children)
                CopyHierarchy(child.gameObject, copy.transform, copies);
            return copy;
        }

        static void CopyFields(object from, object to, Type stop, Dictionary<Object, Object> copies)
        {
            for (Type type = from.GetType(); type != stop; type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsDefined(typeof(NonSerializedAttribute)) && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                        field.SetValue(to, CopyValue(field.GetValue(from), copies));
        }

        static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            switch (value)
            {
                case Object reference:
                    return copies.TryGetValue(reference, out Object copy) ? copy : reference;
                case Array array:
                    var newArray = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                        newArray.SetValue(CopyValue(array.GetValue(i), copies), i);
                    return newArray;
                case IList list when list.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list)
                        newList.Add(CopyValue(item, copies));
                    return newList;
            }
            if (value == null || value is string || value.GetType().IsValueType || !value.GetType().IsDefined(typeof(SerializableAttribute), false))
                return value;
            // A [Serializable] plain class is copied by value, so two copies never share it.
            object copyOfValue = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, copyOfValue, typeof(object), copies);
            return copyOfValue;
        }

        /// <summary>
        /// Removes the object and its children from the scene at the end of the frame, or after t seconds.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add(((GameObject)obj, Engine.now + t));

        public static T[] FindObjectsOfType<T>() where T : Component => Engine.objects.SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";

        /// <summary>
        /// A new object is live in the scene; Engine.Prefab takes a template out of it.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Awake does not run here: the scene load, or Instantiate, sends it once all is set.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();

        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// Children keep their offset from the parent (localPosition); there is no rotation or scale.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion rotation;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>
        /// Setting it keeps the world position.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Runs the body at once up to its first yield; a WaitForSeconds resumes it when that much
        /// game time has passed.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, body = routine });

        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => ReferenceEquals(r.owner, this) && r.body != null);

        public void Invoke(string methodName, float time) => Engine.routines.Add(new Engine.Routine { owner = this, method = methodName, due = Engine.now + time });

        public void CancelInvoke() => Engine.routines.RemoveAll(r => ReferenceEquals(r.owner, this) && r.method != null);
    }
}
