// Stand-in for the Unity engine's services: Debug, Time, Input, PlayerPrefs (kept in memory and
// written to a file under Application.persistentDataPath), Resources (art is missing: blank
// placeholders), Screen, Application, the Android bridge (no device: each call is logged) and Social.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Log(message == null ? "Null" : message.ToString());
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Host.Keys.Contains(key);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> _values;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        /// <summary>
        /// Values are kept as text with a type letter in front: "i:2", "s:...".
        /// </summary>
        static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        internal static void Forget()
        {
            _values = null;
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out string v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = "i:" + value;
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = "s:" + value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
            Debug.Log("[PlayerPrefs] saved to " + FilePath);
        }
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        /// <summary>
        /// The art is missing: every path gives a blank placeholder named after it, the same one for
        /// the same path.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            if (!_loaded.TryGetValue(path, out Object asset))
            {
                asset = new T() { name = path.Substring(path.LastIndexOf('/') + 1) };
                _loaded[path] = asset;
            }
            return (T)asset;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The stand-in's screen: a 320 dpi phone.
        /// </summary>
        public static float dpi
        {
            get { return 320f; }
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = Path.GetFullPath("userdata");

        /// <summary>
        /// No renderer: the file name is logged.
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
            Debug.Log("[Screen] CaptureScreenshot " + filename);
        }

        public static void Quit()
        {
            Debug.Log("[Application] Quit");
            Host.Quit();
        }
    }

    /// <summary>
    /// No Android device: each call is logged with its arguments; a result that is an object is a
    /// new proxy named after the call, a string result is the member's qualified name.
    /// </summary>
    public class AndroidJavaObject
    {
        protected readonly string _name;

        public AndroidJavaObject(string className, params object[] args)
        {
            _name = className;
            Debug.Log(string.Format("[Android] new {0}({1})", className, Join(args)));
        }

        protected AndroidJavaObject(string name, bool quiet)
        {
            _name = name;
        }

        static string Join(object[] args)
        {
            return string.Join(", ", args.Select(a => a is string ? "\"" + a + "\"" : a is AndroidJavaObject j ? j._name : Convert.ToString(a)));
        }

        protected T Answer<T>(string kind, string member, object[] args)
        {
            Debug.Log(string.Format("[Android] {0} {1}.{2}({3})", kind, _name, member, Join(args)));
            object result = null;
            if (typeof(T) == typeof(AndroidJavaObject)) result = new AndroidJavaObject(_name + "." + member, true);
            else if (typeof(T) == typeof(string)) result = _name + "." + member;
            return (T)result;
        }

        public void Call(string methodName, params object[] args)
        {
            Answer<object>("call", methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Answer<T>("call", methodName, args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Answer<T>("static call", methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Answer<T>("static field", fieldName, new object[0]);
        }
    }

    /// <summary>
    /// Forwards to the active social platform.
    /// </summary>
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// GameOverUI imports this namespace; the game calls nothing in it.
    /// </summary>
    public static class SceneManager
    {
    }
}
