// Stand-in for the part of Unity's API that the scripts in src/ call; Unity can't run here.
// Written from those callers, not from Unity's own code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        // Set by Engine once Start has run.
        internal bool started;
    }

    public class GameObject
    {
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public string name { get; set; }
        public Transform transform { get; }

        /// <summary>
        /// Unity's AddComponent calls Awake on a new behaviour at once; this stub calls nothing.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
    }

    public class Rigidbody2D : Component
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Sprite
    {
        public string name { get; set; }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        /// <summary>
        /// Unity prints a Color as RGBA(r, g, b, a) with three decimals; this stub prints the plain
        /// float values in parentheses.
        /// </summary>
        public override string ToString() => $"({r}, {g}, {b}, {a})";
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;

        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
    }

    public static class Time
    {
        // Set by Engine for each frame.
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Escape,
        Tab
    }

    public static class Input
    {
        private static readonly HashSet<string> buttonsUp = new HashSet<string>();
        private static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        /// <summary>
        /// Unity throws for a button name not set up in its input settings; this stub returns false
        /// for any name not fed.
        /// </summary>
        public static bool GetButtonUp(string buttonName) => buttonsUp.Contains(buttonName);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

        // Fed by the host for the next frame; Engine clears both after it.
        public static void ReleaseButton(string buttonName) => buttonsUp.Add(buttonName);
        public static void ReleaseKey(KeyCode key) => keysUp.Add(key);

        internal static void Clear()
        {
            buttonsUp.Clear();
            keysUp.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        // Records that quitting was asked; the host stops on it.
        public static bool quitAsked;

        /// <summary>
        /// Only sets the flag; Unity's Quit ends the player and is ignored in the Editor.
        /// </summary>
        public static void Quit()
        {
            quitAsked = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}

// Only named by `using` in LevelSelect.cs.
namespace UnityEngine.Rendering
{
}

namespace UnityEngine.InputSystem
{
}
