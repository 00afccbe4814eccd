// A stand-in for the Unity engine (not Unity's code): objects, components, transforms and cloning,
// written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // Like the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool liveA = !ReferenceEquals(a, null) && !a.destroyed, liveB = !ReferenceEquals(b, null) && !b.destroyed;
            return liveA || liveB ? ReferenceEquals(a, b) : true;
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original) => Clone(original, null, null, null);
        public static GameObject Instantiate(GameObject original, Transform parent) => Clone(original, parent, null, null);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Clone(original, null, position, rotation);

        public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add((obj, Time.time + t));
        /// <summary>
        /// A component here throws an invalid cast; Unity accepts one and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : class => Engine.Live<T>().FirstOrDefault();

        /// <summary>
        /// Copies a prefab with its children and its components' field values; references into the
        /// prefab are pointed at the copy. Awake and OnEnable run before it returns.
        /// </summary>
        static GameObject Clone(GameObject original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, map);
            copy.name = original.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent);
            if (position != null) copy.transform.position = position.Value;
            if (rotation != null) copy.transform.rotation = rotation.Value;
            foreach (var pair in map)
            {
                if (pair.Key is Transform || pair.Key is GameObject) continue;
                // The walk stops below MonoBehaviour, so a disabled script's enabled flag is not
                // copied and its clone starts enabled, unlike Unity.
                for (Type type = pair.Key.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(pair.Key);
                        // Every instance field is copied, private unserialized ones too, and lists
                        // are shared with the prefab, where Unity copies only serialized fields
                        // and gives the clone lists of its own.
                        field.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out Object inCopy) ? inCopy : value);
                    }
                }
            }
            Engine.Activate(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                var made = (Component)Activator.CreateInstance(component.GetType(), true);
                made.gameObject = copy;
                copy.components.Add(made);
                map[component] = made;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, map).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, kept;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Activate(this);
            // Deactivation only drops the coroutines of objects now inactive; no OnDisable is
            // sent, unlike Unity.
            if (was && !activeInHierarchy) Engine.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unlike Unity, no Awake or OnEnable runs when the component is added.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it sends no OnEnable or OnDisable, unlike Unity's property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public void StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Engine.Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Resume(coroutine);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Position and Euler rotation relative to the parent. A child's world position turns with its
    /// parent; world angles are the sum of the local ones (exact for the game's turns about y and z).
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition, localEulerAngles;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.Turn(localPosition, 1);
            set => localPosition = parent == null ? value : parent.Turn(value - parent.position, -1);
        }
        public Vector3 eulerAngles
        {
            get => Wrap(parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles);
            set => localEulerAngles = Wrap(parent == null ? value : value - parent.eulerAngles);
        }
        public Quaternion rotation
        {
            get => Quaternion.Euler(eulerAngles);
            set => eulerAngles = value.eulerAngles;
        }
        public Vector3 right
        {
            get => Turn(Vector3.right, 1);
            set => eulerAngles = new Vector3(0, 0, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg);
        }
        public Vector3 up
        {
            get => Turn(Vector3.up, 1);
            set => eulerAngles = new Vector3(0, 0, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg - 90);
        }

        public Transform GetChild(int index) => children[index];

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found?.children.FirstOrDefault(c => c.name == part);
            }
            return found;
        }

        /// <summary>Keeps the local position and angles.</summary>
        public void SetParent(Transform newParent)
        {
            // Unity's one-argument SetParent keeps the world position by default; this keeps the
            // local values, so the world position follows the new parent.
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            // Only turns about z, taking just the sign of axis.z, so an x or y axis turns about
            // +z; Unity turns about the given axis.
            float turn = angle * Mathf.Sign(axis.z);
            Vector3 offset = position - point;
            float c = Cos(turn), s = Cos(turn - 90);
            position = point + new Vector3(offset.x * c - offset.y * s, offset.x * s + offset.y * c, offset.z);
            Vector3 angles = eulerAngles;
            angles.z += angles.y == 180f ? -turn : turn;
            eulerAngles = angles;
        }

        // Applies this transform's world rotation (z, then x, then y), or with sign -1 its inverse.
        Vector3 Turn(Vector3 v, int sign)
        {
            Vector3 a = eulerAngles;
            if (sign > 0) return RotY(RotX(RotZ(v, a.z), a.x), a.y);
            return RotZ(RotX(RotY(v, -a.y), -a.x), -a.z);
        }
        static Vector3 RotZ(Vector3 v, float d) => new Vector3(v.x * Cos(d) - v.y * Cos(d - 90), v.x * Cos(d - 90) + v.y * Cos(d), v.z);
        static Vector3 RotX(Vector3 v, float d) => new Vector3(v.x, v.y * Cos(d) - v.z * Cos(d - 90), v.y * Cos(d - 90) + v.z * Cos(d));
        static Vector3 RotY(Vector3 v, float d) => new Vector3(v.x * Cos(d) + v.z * Cos(d - 90), v.y, -v.x * Cos(d - 90) + v.z * Cos(d));
        // Rounded so that quarter turns are exact.
        static float Cos(float degrees) => (float)Math.Round(Math.Cos(degrees * Math.PI / 180), 6);
        static Vector3 Wrap(Vector3 a) => new Vector3((a.x % 360 + 360) % 360, (a.y % 360 + 360) % 360, (a.z % 360 + 360) % 360);
    }
}
