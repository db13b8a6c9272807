// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform). The engine
// is not rebuilt: this holds the hierarchy, the components and the active flags that the game reads,
// clones a hierarchy on Instantiate and makes a destroyed object compare equal to null.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here, unlike Unity, whose HeaderAttribute keeps it in its
        /// header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        internal virtual bool IsDestroyed { get { return destroyed; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.IsDestroyed;
            bool bNull = b is null || b.IsDestroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !(o is null) && !o.IsDestroyed; }

        /// <summary>
        /// Equality is by reference only here, so a destroyed object does not equal null through
        /// Equals, unlike Unity, where Equals agrees with the == operator.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives the bare name here, unlike Unity, which adds the type in brackets after it.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj)
        {
            // Only game objects and components are destroyed here; Unity also destroys other
            // objects, such as a texture made at run time, which this stub leaves alone.
            if (obj is GameObject)
            {
                Scene.DestroyObject((GameObject)obj);
            }
            else if (obj is Component)
            {
                Scene.DestroyComponent((Component)obj);
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original is Component ? ((Component)(Object)original).gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject clone = Scene.Clone(source, null, map);
            Scene.Activate(clone);
            return (T)map[original];
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        /// <summary>The first live component of the type on an object active in the hierarchy.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Scene.Objects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool _activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Scene.Objects.Add(this);
        }

        internal GameObject(string name, bool activeSelf) : this(name) { _activeSelf = activeSelf; }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == _activeSelf)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            if (!value && wasActive)
            {
                Scene.Deactivate(this);
            }
            _activeSelf = value;
            if (value)
            {
                Scene.Activate(this);
            }
        }

        /// <summary>The first object active in the hierarchy with this name, or null.</summary>
        public static GameObject Find(string name)
        {
            // Matches the whole name only, unlike Unity, which also takes a path such as a
            // parent's name and a slash before the child's.
            return Scene.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            if (components.Count > 1 && activeInHierarchy)
            {
                Scene.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T && !c.IsDestroyed)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                {
                    received |= Scene.CallMessage(behaviour, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError(string.Format("SendMessage {0} has no receiver! ({1})", methodName, name));
            }
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject
        {
            get { return _gameObject; }
            internal set { _gameObject = value; }
        }

        public Transform transform { get { return _gameObject.transform; } }

        public override string name
        {
            get { return _gameObject.name; }
            set { _gameObject.name = value; }
        }

        internal override bool IsDestroyed { get { return destroyed || _gameObject.destroyed; } }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }

        /// <summary>This object's and its active children's components, as Unity gives them by default.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            found.AddRange(t.gameObject.components.Where(c => !c.IsDestroyed).OfType<T>());
            foreach (Transform child in t.children.ToArray())
            {
                Collect(child, found);
            }
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            _gameObject.SendMessage(methodName, value, options);
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                // Local position and scale stay as they were when the parent changes here, unlike
                // Unity, which keeps the world position and recomputes the local values.
                bool wasActive = gameObject.activeInHierarchy;
                if (_parent != null)
                {
                    _parent.children.Remove(this);
                }
                _parent = value;
                if (_parent != null)
                {
                    _parent.children.Add(this);
                }
                if (!wasActive && gameObject.activeInHierarchy)
                {
                    Scene.Activate(gameObject);
                }
            }
        }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>Moves along the local axes; the game's objects are never rotated.</summary>
        public void Translate(Vector3 translation) { localPosition = localPosition + translation; }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (value == _enabled)
                {
                    return;
                }
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy)
                {
                    Scene.Call(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        internal bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
    }
}
