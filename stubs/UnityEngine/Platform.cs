// Stand-in for the engine's platform services that the scripts in src/ use: Input (fed by the host), Screen,
// Cursor, PlayerPrefs (in memory), Debug (the console) and Social as the engine's local platform, which keeps
// achievement progress in memory. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Held buttons, and the presses and releases of the current frame.</summary>
    internal class Buttons
    {
        readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();

        public bool Held(string name) => held.Contains(name);
        public bool Down(string name) => down.Contains(name);
        public bool Up(string name) => up.Contains(name);

        public void Press(string name)
        {
            if (held.Add(name))
                down.Add(name);
        }

        public void Release(string name)
        {
            if (held.Remove(name))
                up.Add(name);
        }

        public void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        public void Reset()
        {
            held.Clear();
            EndFrame();
        }
    }

    public enum KeyCode
    {
        Mouse0
    }

    /// <summary>The host feeds it: Press and Release name a button, a KeyCode or "Mouse0" for the left button.</summary>
    public static class Input
    {
        internal static readonly Buttons buttons = new Buttons();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void Press(string name) => buttons.Press(name);
        public static void Release(string name) => buttons.Release(name);

        /// <summary>
        /// An axis that was never set gives 0 in this stub, whereas Unity throws an
        /// ArgumentException for an axis not defined in its input settings.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var value) ? value : 0;
        /// <summary>
        /// A button name that was never pressed reads false in this stub, whereas Unity throws for
        /// a button name missing from its input settings.
        /// </summary>
        public static bool GetButton(string name) => buttons.Held(name);
        public static bool GetButtonDown(string name) => buttons.Down(name);
        public static bool GetKeyDown(KeyCode key) => buttons.Down(key.ToString());
        public static bool GetMouseButton(int button) => buttons.Held("Mouse" + button);
        public static bool GetMouseButtonDown(int button) => buttons.Down("Mouse" + button);
        public static bool GetMouseButtonUp(int button) => buttons.Up("Mouse" + button);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The new size and mode take effect at once in this stub; Unity applies a resolution
            // change only when the current frame ends.
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Social
    {
        /// <summary>The progress reported for each achievement id.</summary>
        public static readonly Dictionary<string, double> Reported = new Dictionary<string, double>();

        public static SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Reported[achievementID] = progress;
            callback(true);
        }

        public static void ShowAchievementsUI()
        {
            foreach (var achievement in Reported)
                Debug.Log("Achievement " + achievement.Key + ": " + achievement.Value + "%");
        }

        class LocalUser : SocialPlatforms.ILocalUser
        {
            public void Authenticate(Action<bool> callback) => callback(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    /// <summary>Named by a using in BallChar; nothing of it is called.</summary>
    public class GameCenterPlatform
    {
    }
}
