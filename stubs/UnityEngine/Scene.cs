// Stand-in for the Unity 3.x engine's player loop, scene loading and inspector: what the host (Player) drives frame by frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Scene
    {
        internal static List<GameObject> m_objects = new List<GameObject>();
        public static Action<string> m_builder;

        public static GameObject[] Objects { get { return m_objects.ToArray(); } }

        // Puts a behaviour into the scene as the editor would: its null public object fields get blank placeholders named after them.
        public static MonoBehaviour Place(string name, Type type, Transform parent = null)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent;
            MonoBehaviour mb = (MonoBehaviour)go.AddComponent(type, false);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!typeof(Object).IsAssignableFrom(f.FieldType) || f.GetValue(mb) != null)
                    continue;
                GameObject placeholder = new GameObject(f.Name);
                placeholder.transform.parent = go.transform;
                f.SetValue(mb, f.FieldType == typeof(GameObject) ? (object)placeholder : placeholder.AddComponent(f.FieldType));
            }
            mb.Call("Awake");
            return mb;
        }

        public static void Load(string name)
        {
            foreach (GameObject go in m_objects.ToArray())
                if (go.transform.parent == null && !go.m_dontDestroy)
                    Object.Destroy(go);
            Application.loadedLevelName = name;
            m_builder(name);
        }

        public static void Tick(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            List<Component> all = new List<Component>();
            foreach (GameObject go in m_objects.ToArray())
                if (go.active)
                    all.AddRange(go.m_components);
            foreach (Component c in all)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.enabled && !mb.m_started && mb.gameObject.active)
                {
                    mb.m_started = true;
                    mb.Call("Start");
                }
            }
            foreach (Component c in all)
            {
                if (!c || !c.gameObject.active)
                    continue;
                if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && ((MonoBehaviour)c).m_started)
                    ((MonoBehaviour)c).Call("Update");
                else if (c is Animation)
                    ((Animation)c).Step(Time.deltaTime);
            }
        }
    }

    public static class Application
    {
        /// <summary>
        /// A settable field that defaults to Android, whereas Unity's read-only property reports
        /// the platform actually running.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string loadedLevelName = string.Empty;
        public static bool m_quit;

        public static void LoadLevel(string name) { Scene.Load(name); }
        /// <summary>
        /// This only prints the address, whereas Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        /// <summary>
        /// Unity closes the player here, while this stub prints a line, sets m_quit and returns.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            m_quit = true;
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 960 by 640 unless set, whereas in Unity these report the real screen size.
        /// </summary>
        public static int width = 960;
        public static int height = 640;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum KeyCode { Escape, Home, Menu }

    public static class Input
    {
        public static HashSet<KeyCode> m_keys = new HashSet<KeyCode>();
        public static HashSet<KeyCode> m_keysDown = new HashSet<KeyCode>();
        public static bool m_mouseDown, m_mouseUp;
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) { return m_keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return m_keysDown.Contains(key); }
        /// <summary>
        /// Only button 0 ever reports a press, whereas Unity also answers for the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && m_mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && m_mouseUp; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public enum iPhoneMovieControlMode { Full, Minimal, CancelOnTouch, Hidden }
    public enum iPhoneKeyboardType { Default }

    public static class iPhoneUtils
    {
        public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode) { Console.WriteLine("PlayMovie " + path); }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// This looks up the object named "Main Camera", whereas Unity returns the first enabled
        /// camera tagged MainCamera, whatever its name.
        /// </summary>
        public static Camera main { get { return GameObject.Find("Main Camera").GetComponent<Camera>(); } }
        public static Camera mainCamera { get { return main; } }

        // No renderer here: screen and world coordinates are the same.
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public enum PlayMode { StopSameLayer, StopAll }

    // Legacy animation without clip data: every clip lasts one second.
    public class Animation : Behaviour
    {
        string m_clip;
        float m_time;
        Queue<string> m_queue = new Queue<string>();

        public bool isPlaying { get { return m_clip != null; } }
        public bool IsPlaying(string name) { return m_clip == name; }
        public void Play(string animation, PlayMode mode) { Play(animation); }

        public void Play(string animation)
        {
            m_queue.Clear();
            m_clip = animation;
            m_time = 0;
        }

        public void PlayQueued(string animation)
        {
            if (m_clip == null)
                Play(animation);
            else
                m_queue.Enqueue(animation);
        }

        internal void Step(float dt)
        {
            m_time += dt;
            if (m_clip != null && m_time >= 1)
            {
                m_clip = m_queue.Count > 0 ? m_queue.Dequeue() : null;
                m_time = 0;
            }
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Material : Object { }

    public class TextAsset : Object
    {
        public string text;
    }
}
