// Stand-in de Unity : temps, clavier, curseur, application, préférences, journal, son global, physique 2D et
// attributs de l'inspecteur. L'hôte (Engine.cs) avance le temps et tient le clavier.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        // Les secondes de l'image, fois timeScale
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        Space = 32,
        A = 97,
        D = 100,
        E = 101,
        P = 112,
        S = 115,
        W = 119,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }

        // "Horizontal" : gauche/A et droite/D ; "Vertical" : bas/S et haut/W
        public static float GetAxis(string axisName)
        {
            // Keys give -1, 0 or 1 at once, with no smoothing, as Unity's GetAxisRaw would rather
            // than GetAxis. Any name other than "Horizontal" reads the vertical keys, where Unity
            // throws for an axis that is not set up.
            return axisName == "Horizontal"
                ? Axis(KeyCode.LeftArrow, KeyCode.A, KeyCode.RightArrow, KeyCode.D)
                : Axis(KeyCode.DownArrow, KeyCode.S, KeyCode.UpArrow, KeyCode.W);
        }

        private static float Axis(KeyCode negative, KeyCode altNegative, KeyCode positive, KeyCode altPositive)
        {
            return (GetKey(positive) || GetKey(altPositive) ? 1f : 0f) - (GetKey(negative) || GetKey(altNegative) ? 1f : 0f);
        }

        // Le seul bouton, "Jump" : la barre d'espace
        public static bool GetButtonDown(string buttonName)
        {
            // buttonName is ignored, so every button reads the space bar, where Unity throws for a
            // button that is not set up.
            return GetKeyDown(KeyCode.Space);
        }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static void Quit() { Engine.QuitRequested = true; }

        public static void OpenURL(string url) { Engine.OpenedURL = url; }

        // Vrai pour une scène du build
        public static bool CanStreamedLevelBeLoaded(string levelName)
        {
            return Engine.s_Build.Exists(scene => scene.name == levelName);
        }
    }

    // En mémoire
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, float> s_Values = new Dictionary<string, float>();

        public static void SetFloat(string key, float value) { s_Values[key] = value; }
        public static float GetFloat(string key) { return s_Values.TryGetValue(key, out float value) ? value : 0f; }
        public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public static class Shader
    {
        private static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!s_Ids.TryGetValue(name, out int id))
            {
                id = s_Ids.Count + 1;
                s_Ids[name] = id;
            }
            return id;
        }
    }

    public static class Physics2D
    {
        // Les colliders activés des objets actifs que le cercle touche
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Array.FindAll(Object.FindObjectsOfType<Collider2D>(), c => c.enabled && c.Touches(point, radius));
        }
    }

    public class PropertyAttribute : Attribute
    {
        protected PropertyAttribute() { }
    }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class TextAreaAttribute : PropertyAttribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    // L'ordre d'exécution des scripts : les plus petits d'abord
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultExecutionOrder : Attribute
    {
        public DefaultExecutionOrder(int order) { this.order = order; }
        public int order { get; }
    }
}
