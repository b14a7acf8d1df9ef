// Stand-in for the game engine (Unity): time, saved prefs, scenes, the device and its input.
// Not the engine: a screen, speaker, vibrator or touch panel is a device whose members just hold
// values; the host sets the input through the setters marked stand-in only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    // Typed values in memory; a missing key or one of another type reads as the default.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static string loadedLevelName => Engine.activeScene;

        // Stand-in only: the last URL opened and whether Quit was called.
        public static string lastOpenedURL { get; private set; }
        public static bool hasQuit { get; private set; }

        public static void OpenURL(string url) { lastOpenedURL = url; }
        public static void Quit() { hasQuit = true; }

        internal static void Clear()
        {
            lastOpenedURL = null;
            hasQuit = false;
            targetFrameRate = -1;
        }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        static ScreenOrientation screenOrientation = ScreenOrientation.Portrait;

        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        // Turning the device turns the screen's sides.
        public static ScreenOrientation orientation
        {
            get => screenOrientation;
            set
            {
                screenOrientation = value;
                bool portrait = value == ScreenOrientation.Portrait || value == ScreenOrientation.PortraitUpsideDown;
                if (portrait != width < height) (width, height) = (height, width);
            }
        }
    }

    public static class QualitySettings
    {
        public static float shadowDistance { get; set; } = 150f;
    }

    public static class SystemInfo
    {
        // Stand-in only: the host says whether the device has a vibrator.
        public static bool supportsVibration { get; set; } = true;
    }

    public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
    public enum FullScreenMovieScalingMode { None = 0, AspectFit = 1, AspectFill = 2, Fill = 3 }

    public static class Handheld
    {
        // Stand-in only: the last movie played and how many times the device vibrated.
        public static string lastMovie { get; private set; }
        public static int vibrations { get; private set; }

        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            lastMovie = path;
            return true;
        }

        public static void Vibrate() { vibrations++; }

        internal static void Clear()
        {
            lastMovie = null;
            vibrations = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public class PropertyAttribute : Attribute { }

    public sealed class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    public sealed class TextAreaAttribute : PropertyAttribute
    {
        public readonly int minLines, maxLines;
        public TextAreaAttribute(int minLines, int maxLines) { this.minLines = minLines; this.maxLines = maxLines; }
    }

    public sealed class HideInInspector : Attribute { }
    public sealed class SerializeField : Attribute { }

    public enum KeyCode { None = 0, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, F = 102, G = 103 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public sealed class Gyroscope
    {
        public bool enabled { get; set; }
        // Settable by the host (stand-in only).
        public Vector3 rotationRate { get; set; }
    }

    // The device's state; the host sets it with the stand-in-only setters before a frame.
    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static Touch[] touches = new Touch[0];
        static bool mousePressed;

        public static Gyroscope gyro { get; private set; } = new Gyroscope();
        public static Vector3 mousePosition { get; set; }
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        // The host releases no named keys.
        public static bool GetKeyUp(string name) => false;

        // Stand-in only: a key pressed in the next frame, the touches held, a mouse press at a screen
        // position in the next frame.
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        public static void SetTouches(params Touch[] held) { touches = held; }
        public static void Click(Vector3 screenPosition)
        {
            mousePosition = screenPosition;
            mousePressed = true;
        }

        // A press over a collider calls its object's OnMouseDown (ray from Camera.main).
        internal static void DispatchMouse()
        {
            if (!mousePressed || Camera.main == null) return;
            Ray ray = Camera.main.ScreenPointToRay(mousePosition);
            if (Physics.Raycast(ray.origin, ray.direction, out RaycastHit hit))
                foreach (Component c in hit.collider.gameObject.components.ToArray())
                    if (c is MonoBehaviour mb && mb.enabled) Engine.Invoke(mb, "OnMouseDown");
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            mousePressed = false;
        }

        internal static void Clear()
        {
            EndFrame();
            touches = new Touch[0];
            gyro = new Gyroscope();
            mousePosition = Vector3.zero;
        }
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
        // Switches at the end of the frame.
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }

        // Done on a later frame, and then the scene switches.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { sceneName = sceneName, requestFrame = Engine.frame };
            Engine.pendingAsync = op;
            return op;
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
