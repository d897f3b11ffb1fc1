// Stand-in for the Unity engine (UnityEngine), not Unity itself: written from what our code calls.
// Every Object is kept in a list of live objects; the host runs frames with Engine.Step.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static readonly List<Object> Live = new List<Object>();

        public Object() { Live.Add(this); }

        public string name { get; set; }

        /// <summary>Destroys at once, calling OnDestroy on each component that goes.</summary>
        public static void Destroy(Object obj)
        {
            // Unity defers Destroy until the end of the frame. Here the object and its components
            // go at once, so a lookup later in the same step no longer finds them.
            if (obj is GameObject go) foreach (Component c in go.Components.ToArray()) Destroy(c);
            if (obj is Component component)
            {
                component.gameObject?.Components.Remove(component);
                Engine.SendMessage(component, "OnDestroy");
            }
            Live.Remove(obj);
        }

        internal static T[] All<T>() => Live.OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();

        public GameObject(string name) { this.name = name; }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            Components.Add(component);
            Engine.SendMessage(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class ScriptableObject : Object { }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.All<T>();
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    /// <summary>The host's side of the stand-in engine: frames.</summary>
    public static class Engine
    {
        /// <summary>Moves Time.time on by deltaTime, then runs Update on every live MonoBehaviour.</summary>
        public static void Step(float deltaTime)
        {
            Time.time += deltaTime;
            foreach (MonoBehaviour behaviour in Object.All<MonoBehaviour>())
                if (behaviour.gameObject != null) SendMessage(behaviour, "Update");
        }

        internal static void SendMessage(object target, string method)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo m = type.GetMethod(method, flags, null, Type.EmptyTypes, null);
                if (m != null) { m.Invoke(target, null); return; }
            }
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;

        public static float Max(float a, float b) => a > b ? a : b;

        public static int RoundToInt(float f) => (int)Math.Round(f);

        public static bool Approximately(float a, float b) =>
            Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
    }

    /// <summary>
    /// Only these names exist here, while Unity's KeyCode has many more, such as letters and
    /// digits. A name like A parses in Unity but not in this stub.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Tab = 9, Return = 13, Escape = 27, Space = 32, BackQuote = 96,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightAlt = 307, LeftAlt = 308, Mouse0 = 323, Mouse1, Mouse2
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene _active = new Scene { name = "Title" };

        public static Scene GetActiveScene() => _active;

        public static void LoadScene(string sceneName) => _active = new Scene { name = sceneName };
    }
}
