// Stand-in for the Unity engine, not the engine: time, screen, input, application, scenes,
// coroutine waits, PlayerPrefs (kept in a JSON file) and audio (whose speaker is standard output).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// This stub fixes fixedDeltaTime to the host's 0.02 s frame and makes it read-only, unlike
        /// Unity, where it can be set.
        /// </summary>
        public static float fixedDeltaTime => Host.FrameTime;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static float GetAxis(string axisName) => Host.axes.TryGetValue(axisName, out float value) ? value : 0;
        public static int touchCount => Host.touches.Count;
        public static Touch GetTouch(int index) => Host.touches[index];
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, IPhonePlayer, Android, WebGLPlayer }

    public static class Application
    {
        public static RuntimePlatform platform => Host.Platform;

        public static bool CanStreamedLevelBeLoaded(string levelName) => Host.scenes.ContainsKey(levelName);

        public static float GetStreamProgressForLevel(string levelName) => CanStreamedLevelBeLoaded(levelName) ? 1 : 0;

        /// <summary>
        /// In this stub, Quit only saves PlayerPrefs and sets a flag for the host's loop, unlike a
        /// Unity player, which shuts down.
        /// </summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Host.Quitted = true;
        }
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != Host.PrefsFile)
                {
                    loadedFrom = Host.PrefsFile;
                    values = File.Exists(loadedFrom)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static string GetString(string key) => Values.TryGetValue(key, out string value) ? value : "";
        public static void SetString(string key, string value) => Values[key] = value;
        public static void Save() => File.WriteAllText(Host.PrefsFile, JsonSerializer.Serialize(Values));

        internal static void Forget() => values = null;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public float pitch = 1;

        public void PlayOneShot(AudioClip clip) => Console.WriteLine("[Sound] " + clip.name);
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
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;

        /// <summary>
        /// In this stub, progress stays 0 and isDone stays false until the load at the frame's end,
        /// which sets both at once; Unity reports progress in between.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            var operation = new AsyncOperation();
            Host.loading.Add(operation);
            return operation;
        }

        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}
