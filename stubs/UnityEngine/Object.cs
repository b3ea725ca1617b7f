// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, ScriptableObject). Nothing is drawn; Engine runs the life cycle on simulated time.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? (bool)b && ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        internal Object Copy() => (Object)MemberwiseClone();

        /// <summary>
        /// The rotation is dropped here; Unity applies it to the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
            => Engine.Instantiate(original, position);

        public static void Destroy(Object obj) => Engine.Destroy(obj);

        /// <summary>
        /// Only a GameObject is accepted here, so passing a component throws InvalidCastException;
        /// Unity keeps the component's whole object.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).kept = true;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, kept, prefab;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool IsPrefab => prefab || (transform.parent != null && transform.parent.gameObject.IsPrefab);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.Activate(this, !was);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => Engine.Tree(this, false).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (Engine.Live(this)) Engine.Wake(c);
            return c;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(b, methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// An undefined tag gives an empty array here; Unity throws for a tag missing from the tag
        /// manager.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
            => Engine.objects.Where(g => g.tag == tag && Engine.Live(g)).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T c) return c;
            return default;
        }

        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

        // Called by Engine when the component's object becomes active; engine parts reset here.
        internal virtual void Enabled() { }
    }

    // The scripts turn only Buttons on and off, so enabled is a plain flag here.
    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
    }

    public class ScriptableObject : Object { }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 local;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // World position is the parent's position plus the local offset, with none of the
            // parent's scale or rotation, which Unity applies.
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            var world = position;
            bool was = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            if (was != gameObject.activeInHierarchy) Engine.Activate(gameObject, !was);
        }

        public void Translate(Vector3 translation) => position += translation;
    }
}
