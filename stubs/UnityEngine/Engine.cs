// Stand-ins for small Unity engine services: Debug.Log to standard output, Random, Time at 60
// frames a second, a 640x1136 Screen, Application.OpenURL that prints the URL, and the
// material types (no renderer here).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        /// <summary>
        /// max is excluded; min == max gives min.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : _random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)_random.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return 1f / 60f; }
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 640; }
        }

        public static int height
        {
            get { return 1136; }
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string shaderName)
        {
            return new Shader { name = shaderName };
        }
    }

    public class Texture2D : Object
    {
    }

    public class Material : Object
    {
        public Texture2D mainTexture;

        public Material(Shader shader)
        {
        }
    }
}
