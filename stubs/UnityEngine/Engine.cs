// Stand-in for the Unity engine: time, input, application, log and gizmo calls. Gizmos write one line a
// call to the console; that is the stand-in's renderer.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Host.keys.Contains(key);
        }
    }

    public static class Application
    {
        public static bool isPlaying { get; internal set; }

        /// <summary>Records the request, so the host's loop ends; the process goes on.</summary>
        public static void Quit()
        {
            Host.QuitRequested = true;
        }

        /// <summary>At the end of the frame the scene is emptied and the name recorded, for the host to build it.</summary>
        public static void LoadLevel(string name)
        {
            Host.levelToLoad = name;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawCube(Vector3 center, Vector3 size) { Draw("DrawCube", center, size); }
        public static void DrawWireSphere(Vector3 center, float radius) { Draw("DrawWireSphere", center, radius); }
        public static void DrawLine(Vector3 from, Vector3 to) { Draw("DrawLine", from, to); }
        public static void DrawIcon(Vector3 center, string name) { Draw("DrawIcon", center, name); }

        static void Draw(string call, object first, object second)
        {
            Console.WriteLine(FormattableString.Invariant($"Gizmos.{call} {first} {second} {color}"));
        }
    }
}
