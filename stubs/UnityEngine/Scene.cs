// Stand-in for the Unity player loop: the live objects, the lifecycle calls (Awake, OnEnable, Start,
// Update, OnDisable), SendMessage, Invoke and coroutines, and Instantiate's hierarchy copy. A script
// exception is logged and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();

        sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double at;
            internal float repeat;
            internal long frame;
        }

        static readonly List<Invocation> _invokes = new List<Invocation>();
        static long _frame;
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();

        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>The most derived method of that name; parameters -1 takes any count.</summary>
        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            MethodInfo found;
            if (_methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(Declared).FirstOrDefault(m => m.Name == name && (parameters < 0 || m.GetParameters().Length == parameters));
            }
            _methods[key] = found;
            return found;
        }

        internal static void Log(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            Host.Record("exception", e.GetType().Name + ": " + e.Message);
        }

        /// <summary>Calls a lifecycle or invoked method with no parameters, if the script has it.</summary>
        internal static void Call(Component target, string name)
        {
            MethodInfo method = Method(target.GetType(), name, 0);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, null);
            }
            catch (Exception e)
            {
                Log(e);
            }
        }

        internal static bool CallMessage(MonoBehaviour target, string name, object value)
        {
            MethodInfo method = Method(target.GetType(), name, -1);
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (Exception e)
            {
                Log(e);
            }
            return true;
        }

        static IEnumerable<GameObject> Subtree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToArray())
            {
                foreach (GameObject go in Subtree(child.gameObject))
                {
                    yield return go;
                }
            }
        }

        /// <summary>Awake the first time a script is active in the hierarchy, then OnEnable.</summary>
        internal static void Activate(GameObject root)
        {
            if (!root.activeInHierarchy)
            {
                return;
            }
            foreach (GameObject go in Subtree(root))
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
                {
                    Wake(b);
                }
            }
        }

        internal static void Wake(Component component)
        {
            Behaviour b = component as Behaviour;
            if (b == null || b.IsDestroyed || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.IsDestroyed && b.gameObject.activeInHierarchy)
            {
                Call(b, "OnEnable");
            }
        }

        /// <summary>OnDisable for the scripts that go inactive; their coroutines stop.</summary>
        internal static void Deactivate(GameObject root)
        {
            foreach (GameObject go in Subtree(root))
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
                {
                    _coroutines.RemoveAll(c => c.owner == b);
                    if (b.awoken && b.enabled)
                    {
                        Call(b, "OnDisable");
                    }
                }
            }
        }

        /// <summary>
        /// Objects leave the scene at once here, within this call, while Unity's Destroy takes
        /// effect only after the current Update loop.
        /// </summary>
        internal static void DestroyObject(GameObject root)
        {
            if (root.destroyed)
            {
                return;
            }
            if (root.activeInHierarchy)
            {
                Deactivate(root);
            }
            foreach (GameObject go in Subtree(root).ToList())
            {
                foreach (Component c in go.components)
                {
                    if (c is Behaviour && ((Behaviour)c).awoken)
                    {
                        Call(c, "OnDestroy");
                    }
                    Forget(c);
                }
                go.destroyed = true;
                Objects.Remove(go);
            }
            root.transform.parent = null;
        }

        internal static void DestroyComponent(Component component)
        {
            Behaviour b = component as Behaviour;
            if (b != null && b.awoken && b.enabled && b.gameObject.activeInHierarchy)
            {
                Call(b, "OnDisable");
            }
            component.destroyed = true;
            component.gameObject.components.Remove(component);
            Forget(component);
        }

        static void Forget(Component c)
        {
            _invokes.RemoveAll(i => i.owner == c);
            _coroutines.RemoveAll(r => r.owner == c);
        }

        /// <summary>Destroys every object, as loading a scene does.</summary>
        internal static void Clear()
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null)
                {
                    DestroyObject(go);
                }
            }
            Objects.Clear();
            _invokes.Clear();
            _coroutines.Clear();
        }

        #region Invoke and coroutines

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            _invokes.Add(new Invocation { owner = owner, method = method, at = Time.now + time, repeat = repeat, frame = _frame });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            _invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return _invokes.Any(i => i.owner == owner && (method == null || i.method == method));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine, name = name };
            Resume(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            _coroutines.RemoveAll(c => c.owner == owner && c.name == name);
        }

        /// <summary>Runs a coroutine to its next yield and keeps it until its wait is over.</summary>
        static void Resume(Coroutine coroutine)
        {
            _coroutines.Remove(coroutine);
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Log(e);
                return;
            }
            if (!more || coroutine.owner.IsDestroyed)
            {
                return;
            }
            // Only a WaitForSeconds delays the coroutine here; any other yielded value resumes it
            // on the next frame, a yielded Coroutine included, while Unity waits for a yielded
            // Coroutine to finish.
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeAt = Time.now + (wait != null ? wait.seconds : 0f);
            coroutine.frame = _frame;
            _coroutines.Add(coroutine);
        }

        #endregion

        #region Frame

        /// <summary>One frame: Start where due, Update, then due invokes and coroutines.</summary>
        internal static void Frame(float deltaTime)
        {
            _frame++;
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            Behaviour[] live = Objects.ToArray().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Behaviour>()).ToArray();
            foreach (Behaviour b in live)
            {
                if (!b.started && b.awoken && b.isActiveAndEnabled && !b.IsDestroyed)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (Behaviour b in live)
            {
                if (b.started && b.isActiveAndEnabled && !b.IsDestroyed)
                {
                    Call(b, "Update");
                }
            }
            RunDue();
        }

        /// <summary>
        /// Invokes and coroutines whose time has come, oldest first, until none is due; what this
        /// frame scheduled waits for the next one, as in Unity.
        /// </summary>
        static void RunDue()
        {
            while (true)
            {
                Invocation invocation = _invokes.Where(i => i.at <= Time.now + 1e-6 && i.frame != _frame).OrderBy(i => i.at).FirstOrDefault();
                if (invocation != null)
                {
                    if (invocation.repeat >= 0f)
                    {
                        invocation.at += Math.Max(invocation.repeat, 1e-3f);
                    }
                    else
                    {
                        _invokes.Remove(invocation);
                    }
                    Call(invocation.owner, invocation.method);
                    continue;
                }
                Coroutine coroutine = _coroutines.Where(c => c.resumeAt <= Time.now + 1e-6 && c.frame != _frame).OrderBy(c => c.resumeAt).FirstOrDefault();
                if (coroutine == null)
                {
                    return;
                }
                Resume(coroutine);
            }
        }

        #endregion

        #region Instantiate

        /// <summary>Copies a hierarchy; references inside it point at the copies.</summary>
        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var created = new List<Component>();
            GameObject root = CopyTree(source, parent, map, created);
            foreach (Component c in created)
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    // Every declared field of the script and its base classes down to Component is
                    // remapped and written back, private ones included, while Unity's Instantiate
                    // copies only serialized fields and leaves the rest at their defaults.
                    foreach (FieldInfo field in t.GetFields(Declared))
                    {
                        field.SetValue(c, Remap(field.GetValue(c), map));
                    }
                }
            }
            return root;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> created)
        {
            var copy = new GameObject(source.name, source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            // Only local position and scale go to the copy, while Unity's Instantiate also keeps
            // the rotation.
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                Component clone = (Component)c.ShallowCopy();
                clone.gameObject = copy;
                Behaviour b = clone as Behaviour;
                if (b != null)
                {
                    b.awoken = false;
                    b.started = false;
                }
                copy.components.Add(clone);
                map[c] = clone;
                created.Add(clone);
            }
            if (parent != null)
            {
                copy.transform.parent = parent;
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                CopyTree(child.gameObject, copy.transform, map, created);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Delegate)
            {
                return null;
            }
            Object obj = value as Object;
            if (obj is object)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : value;
            }
            if (value is Array)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(source.GetType().GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    copy.SetValue(Remap(source.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }

        #endregion
    }
}
