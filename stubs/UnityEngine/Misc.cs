// Stand-in for the Unity engine (UnityEngine): Debug, Application, Resources, Input and the script attributes.
// Plain replacement so the game's scripts run outside Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message?.ToString() ?? "Null");
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + (message?.ToString() ?? "Null"));
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + (message?.ToString() ?? "Null"));
        }

        public static void LogException(Exception exception)
        {
            IEnumerable<string> frames = (exception.StackTrace ?? "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.Trim())
                .Where(line => !line.StartsWith("at (wrapper", StringComparison.Ordinal) && !line.StartsWith("at System.Reflection.", StringComparison.Ordinal));
            Console.WriteLine(string.Join(" | ", new[] { "Error: " + exception.GetType().FullName + ": " + exception.Message }.Concat(frames)));
        }
    }

    public static class Application
    {
        private static string persistentPath;
        private static string streamingPath;

        public static string persistentDataPath
        {
            get { return persistentPath ?? (persistentPath = FromEnvironment("GAME_DATA_DIR", "save")); }
            set { persistentPath = value; }
        }

        public static string streamingAssetsPath
        {
            get { return streamingPath ?? (streamingPath = FromEnvironment("GAME_STREAMING_ASSETS", "StreamingAssets")); }
            set { streamingPath = value; }
        }

        public static string version => "1.0";

        public static void Quit()
        {
            EngineLoop.quitRequested = true;
        }

        private static string FromEnvironment(string variable, string folder)
        {
            string value = Environment.GetEnvironmentVariable(variable);
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }
            string location = Assembly.GetEntryAssembly()?.Location;
            string directory = string.IsNullOrEmpty(location) ? AppDomain.CurrentDomain.BaseDirectory : Path.GetDirectoryName(location);
            return Path.Combine(directory, folder);
        }
    }

    /// <summary>
    /// Every load gives null, and LoadAll an empty array, whatever the path in this stub. Unity
    /// returns the assets found under Resources folders.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return new T[0];
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// No touch or mouse input ever arrives in this stub: touchCount is always 0, touches is empty
    /// and mousePosition is zero. Unity reports the device's actual input.
    /// </summary>
    public static class Input
    {
        public static int touchCount => 0;

        public static Touch[] touches => new Touch[0];

        public static Vector3 mousePosition => Vector3.zero;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
