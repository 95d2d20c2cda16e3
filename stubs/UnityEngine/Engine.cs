// Stand-in for the Unity engine's static services: Time, Debug, Random, Application, Screen, Input,
// and the device enums. Scenes are not here: Application.LoadLevel records the level's name.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime = FrameLoop.kDefaultDeltaTime;
        public static float realtimeSinceStartup;
        public static int frameCount;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int seed { set { generator = new System.Random(value); } }

        // The int form never returns max, the float form may.
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }

    public enum SystemLanguage { English, French, German, Italian, Spanish, Japanese, Unknown }

    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Application
    {
        // The environment variable that points the saved data (PlayerPrefs) at another folder.
        public const string kDataPathVariable = "GAME_DATA_PATH";

        static readonly List<string> levelsLoaded = new List<string>();

        public static string loadedLevelName { get { return levelsLoaded.Count == 0 ? "" : levelsLoaded[levelsLoaded.Count - 1]; } }
        /// <summary>
        /// Always English in this stub, where Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(kDataPathVariable);
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ElderSignGame");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void LoadLevel(string name)
        {
            Debug.Log("Application.LoadLevel: " + name);
            levelsLoaded.Add(name);
        }

        /// <summary>
        /// Only logs and the program keeps running, where Unity's Quit ends a built player.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToLandscapeLeft = true;
        public static bool autorotateToLandscapeRight = true;
    }

    public static class Input
    {
        public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;
    }
}
