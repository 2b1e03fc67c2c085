// Stand-in for the Unity engine (not the engine itself): the object model the game's scripts use,
// with Unity's rules for activation, components, Instantiate and Destroy. GameLoop runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj) => !(obj is null) && !obj.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        /// <summary>Copies the object with its components and children, inactive or not as the original.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = original.Copy(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy) GameLoop.Activate(copy);
            return copy;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            // A component destroyed this way drops out of GetComponent and FindObjectsOfType at
            // once, unlike Unity, where it is still found until its removal at the end of the
            // frame.
            if (obj is Component component && t <= 0) component.doomed = true;
            GameLoop.destroys.Add((obj, Time.now + t));
        }

        public static void DestroyImmediate(Object obj) => GameLoop.Kill(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            Transform root = (target as GameObject ?? ((Component)target).gameObject).transform;
            while (root.parent != null) root = root.parent;
            root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Live).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            // Every object gets a RectTransform here, so GetComponent<RectTransform> never fails,
            // unlike Unity, where only UI objects have one.
            components.Add(new RectTransform { gameObject = this, name = name });
            GameLoop.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal IEnumerable<Component> Live => components.Where(c => !c.doomed && !c.destroyed);

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            if (!value) GameLoop.Deactivate(this);
            activeSelf = value;
            if (value && activeInHierarchy) GameLoop.Activate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            if (activeInHierarchy) GameLoop.Wake(component);
            return component;
        }

        public T GetComponent<T>() => Live.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => Live.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in Live.Skip(1))
                copy.components.Add(component.CloneFor(copy));
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool doomed;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal virtual Component CloneFor(GameObject owner)
        {
            // The copy is shallow: a field that refers to the original's own children or
            // components still points at the originals, unlike Unity's Instantiate, which points
            // such references at their copies.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (value == isEnabled) return;
                if (!value && gameObject.activeInHierarchy) GameLoop.Sleep(this);
                isEnabled = value;
                if (value && gameObject.activeInHierarchy) GameLoop.Wake(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component CloneFor(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneFor(owner);
            copy.awoken = copy.started = false;
            return copy;
        }

        /// <summary>Runs to the first yield now, then on from frame to frame while the object stays active.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            GameLoop.Resume(coroutine);
            if (!coroutine.done) GameLoop.coroutines.Add(coroutine);
            return coroutine;
        }

        public void Invoke(string methodName, float time) => GameLoop.invokes.Add((this, methodName, Time.now + time));

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wakeAt;
        internal int frame;
        internal bool done;
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public Vector3 position
        {
            // World position is the parent's position plus the local one, ignoring the parent's
            // rotation and scale that Unity applies; rotation is likewise kept as given, not
            // combined with the parent's.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    /// <summary>Every object's transform, so that UI code finds its RectTransform.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax;
        public Vector3 anchoredPosition3D;
        /// <summary>
        /// A fixed 100 by 100 rectangle that ignores anchors and the parent's size, unlike Unity,
        /// which computes it from the layout.
        /// </summary>
        public Rect rect = new Rect(0, 0, 100, 100);

        public Vector2 anchoredPosition
        {
            get => anchoredPosition3D;
            set => anchoredPosition3D = new Vector3(value.x, value.y, anchoredPosition3D.z);
        }
    }
}
