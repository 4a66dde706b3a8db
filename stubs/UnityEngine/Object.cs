// Stand-in for the Unity 3.x engine: objects, components, game objects and transforms, only as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name = string.Empty;
        internal bool m_destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        static bool IsDead(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
        public static implicit operator bool(Object o) { return !IsDead(o); }
        public static bool operator ==(Object a, Object b) { return IsDead(a) || IsDead(b) ? IsDead(a) && IsDead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>
        /// Only GameObjects are cloned here, and any other argument fails at the null clone. Unity
        /// also accepts a component and clones its whole game object.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            return go.Clone(null);
        }

        /// <summary>
        /// Destruction happens at once, and OnDestroy runs inside this call. Unity instead defers
        /// destroying to the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (IsDead(obj))
                return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                c.gameObject.m_components.Remove(c);
                c.Kill();
                return;
            }
            foreach (Transform child in go.transform.m_children.ToArray())
                Destroy(child.gameObject);
            go.transform.parent = null;
            go.m_destroyed = true;
            Scene.m_objects.Remove(go);
            foreach (Component c in go.m_components.ToArray())
                c.Kill();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.m_dontDestroy = true;
        }

        /// <summary>
        /// Inactive game objects are searched too, unlike Unity, which skips them.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Scene.m_objects)
                foreach (Component c in go.m_components)
                    if (type.IsInstanceOfType(c))
                        return c;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
        public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }

        internal void Kill()
        {
            m_destroyed = true;
            if (this is MonoBehaviour)
                ((MonoBehaviour)this).Call("OnDestroy");
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;
        static Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

        internal static MethodInfo Method(Type type, string name, int args)
        {
            string key = type.FullName + "." + name + "/" + args;
            MethodInfo m;
            if (!s_methods.TryGetValue(key, out m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (c.Name == name && c.GetParameters().Length == args)
                            m = c;
                s_methods[key] = m;
            }
            return m;
        }

        internal bool Call(string name, params object[] args)
        {
            MethodInfo m = Method(GetType(), name, args.Length);
            if (m == null)
                return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] values = new object[args.Length];
            for (int i = 0; i < args.Length; ++i)
                values[i] = !(args[i] is string) || ps[i].ParameterType == typeof(string) ? args[i]
                    : ps[i].ParameterType.IsEnum ? Enum.Parse(ps[i].ParameterType, (string)args[i])
                    : Convert.ChangeType(args[i], ps[i].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
            try
            {
                m.Invoke(this, values);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        internal bool m_dontDestroy;
        internal bool m_isAsset;
        Transform m_transform;
        public bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            m_transform = AddComponent<Transform>();
            Scene.m_objects.Add(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        /// <summary>
        /// A missing component is added and returned, unlike Unity, which returns null.
        /// </summary>
        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in m_components)
                if (c is T)
                    return (T)c;
            return (T)AddComponent(typeof(T));
        }

        public T[] GetComponents<T>() where T : Component { return m_components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray(); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>
        /// Awake runs here even when the game object is inactive. Unity waits until the object is
        /// first active.
        /// </summary>
        internal Component AddComponent(Type type, bool awake = true)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (awake && !m_isAsset && c is MonoBehaviour)
                ((MonoBehaviour)c).Call("Awake");
            return c;
        }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in m_transform.m_children.ToArray())
                child.gameObject.SetActiveRecursively(state);
        }

        /// <summary>
        /// A name with no active match gives a new empty game object, unlike Unity, which returns
        /// null.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Scene.m_objects)
                if (go.active && go.name == name)
                    return go;
            return new GameObject(name);
        }

        // Calls the method of that name on each behaviour of this object; string arguments are read as the parameter's type.
        public bool SendMessage(string methodName, params object[] args)
        {
            // Unity's SendMessage returns nothing and by default reports an error when no
            // behaviour has the method. Here that case only gives false.
            bool found = false;
            foreach (Component c in m_components.ToArray())
                if (c is MonoBehaviour && !c.m_destroyed)
                    found |= ((MonoBehaviour)c).Call(methodName, args);
            return found;
        }

        internal void MakeAsset()
        {
            m_isAsset = true;
            Scene.m_objects.Remove(this);
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(parent != null ? name : name + "(Clone)");
            copy.active = active;
            copy.m_transform.parent = parent;
            copy.m_transform.localPosition = m_transform.localPosition;
            copy.m_transform.eulerAngles = m_transform.eulerAngles;
            copy.m_transform.localScale = m_transform.localScale;
            foreach (Component c in m_components)
            {
                if (c is Transform)
                    continue;
                Component cc = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
                cc.m_gameObject = copy;
                copy.m_components.Add(cc);
            }
            foreach (Transform child in m_transform.m_children)
                child.gameObject.Clone(copy.m_transform);
            foreach (Component cc in copy.m_components.ToArray())
                if (cc is MonoBehaviour)
                {
                    ((MonoBehaviour)cc).m_started = false;
                    ((MonoBehaviour)cc).Call("Awake");
                }
            return copy;
        }
    }

    public class Transform : Component
    {
        Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 eulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                if (m_parent != null)
                    m_parent.m_children.Remove(this);
                m_parent = value;
                if (value != null)
                    value.m_children.Add(this);
            }
        }

        // Children move with their parent (no rotation or scale is applied).
        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        public int GetChildCount() { return m_children.Count; }
        public Transform GetChild(int index) { return m_children[index]; }
        public Transform Find(string path) { return FindChild(path); }

        // Follows a/b/c; each missing step is made as an empty child (the scene's blank placeholder), active as its parent is.
        public Transform FindChild(string path)
        {
            // Unity's Find returns null for a missing path instead.
            Transform t = this;
            foreach (string step in path.Split('/'))
            {
                Transform next = t.m_children.Find(c => c.name == step);
                if (next == null)
                {
                    GameObject go = new GameObject(step);
                    go.active = t.gameObject.active;
                    if (gameObject.m_isAsset)
                        go.MakeAsset();
                    next = go.transform;
                    next.parent = t;
                }
                t = next;
            }
            return t;
        }
    }
}
