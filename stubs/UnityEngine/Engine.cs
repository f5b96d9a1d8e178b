// Stand-in for the Unity engine's services (not rebuilt): time set by the host, console logging,
// preferences in memory, resources that find nothing, and empty rendering and animation types.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        private static float s_time;
        private static readonly List<KeyValuePair<float, Action>> s_scheduled = new List<KeyValuePair<float, Action>>();

        /// <summary>Set by the host each frame; what Invoke or Destroy(obj, t) put off runs when it is due.</summary>
        public static float time
        {
            get { return s_time; }
            // Unity's Time.time has no setter. Here, setting it also removes and then runs every
            // scheduled call whose due time has been reached.
            set
            {
                s_time = value;
                var due = s_scheduled.FindAll(p => p.Key <= s_time);
                s_scheduled.RemoveAll(p => p.Key <= s_time);
                foreach (var call in due)
                    call.Value();
            }
        }

        internal static void Schedule(float delay, Action call)
        {
            s_scheduled.Add(new KeyValuePair<float, Action>(s_time + delay, call));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("ERROR: " + message);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer = 13,
        IPhonePlayer = 8
    }

    public static class Application
    {
        /// <summary>
        /// These are fixed values in this stub. Unity reports the platform actually running and
        /// whether the editor is running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static string loadedLevelName { get { return ""; } }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> s_ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return s_ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            s_ints[key] = value;
        }

        public static void Save()
        {
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            // Always null here, whatever the path. Unity returns the asset found at that path in a
            // Resources folder.
            return null;
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

        public Material(Shader shader)
        {
        }

        public void SetColor(string name, Color color)
        {
            m_colors[name] = color;
        }
    }

    public class MeshRenderer : Component
    {
        public Material material { get; set; }
    }

    public class BoxCollider : Component
    {
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName)
        {
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor { get; set; }

        public ShapeModule shape { get { return new ShapeModule(this); } }

        public struct ShapeModule
        {
            private readonly ParticleSystem m_system;

            internal ShapeModule(ParticleSystem system)
            {
                m_system = system;
            }

            public float radius
            {
                get { return m_system.m_radius; }
                set { m_system.m_radius = value; }
            }
        }

        private float m_radius = 1f;
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}
