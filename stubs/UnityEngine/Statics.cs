// Stand-in for Unity's static services: Input (fed by Host), KeyCode, Screen, Time, Application,
// Resources and SceneManager (scenes registered with Host.AddScene, loaded at the end of the frame).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
    }

    // What the host pressed before this frame is seen during it.
    public static class Input
    {
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static HashSet<int> mouseDown = new HashSet<int>(), mouseUp = new HashSet<int>();
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouseDown.Contains(button);
        public static bool GetMouseButtonUp(int button) => mouseUp.Contains(button);
        public static bool anyKey => keysDown.Count > 0 || mouseDown.Count > 0;
        public static Vector3 mousePosition => Host.MousePosition;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime => Host.FrameTime;
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit()
        {
            Host.QuitRequested = true;
            quitting?.Invoke();
        }
        internal static void ClearQuitting() { quitting = null; }
    }

    public static class Resources
    {
        static readonly string[] audio = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };

        // One object per file of the folder Resources/<path> beside the program, named after the file
        // (audio files give AudioClips; the stand-in knows no other kind of asset).
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var result = new List<Object>();
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(dir)) return result.ToArray();
            var files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                Object o = Array.IndexOf(audio, ext) >= 0 ? new AudioClip() : null;
                if (o == null || !systemTypeInstance.IsInstanceOfType(o)) continue;
                o.name = Path.GetFileNameWithoutExtension(file);
                result.Add(o);
            }
            return result.ToArray();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        // The scene's top-level objects, inactive ones too, in creation order.
        public GameObject[] GetRootGameObjects() =>
            Host.sceneObjects.FindAll(go => !go.destroyed && !go.IsAsset && go.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Host.scenes.Count;
        public static Scene GetActiveScene() => new Scene { name = Host.activeSceneName };
        // The load happens at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) { Host.pendingScene = sceneBuildIndex; }
        public static void LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { Host.pendingScene = sceneBuildIndex; }
    }
}
