// Stand-ins for Unity's time, input, saved preferences, application, resources, screen, log,
// renderers, legacy animation and WWW, as design.md describes them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.FrameTime; }
        }

        public static float timeSinceLevelLoad
        {
            get { return (float)(Engine.time - Engine.levelStart); }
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
        private readonly TouchPhase touchPhase;
        private readonly Vector2 touchPosition;

        public Touch(TouchPhase phase, Vector2 position)
        {
            touchPhase = phase;
            touchPosition = position;
        }

        public TouchPhase phase
        {
            get { return touchPhase; }
        }

        public Vector2 position
        {
            get { return touchPosition; }
        }
    }

    /// <summary>Reads what the host set in Engine for this frame (mouse, touches, device tilt).</summary>
    public static class Input
    {
        public static Vector3 mousePosition
        {
            get { return Engine.MousePosition; }
        }

        /// <summary>
        /// Only button 0 ever reads as pressed. Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && Engine.MouseHeld && !Engine.mouseHeldBefore;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && Engine.MouseHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !Engine.MouseHeld && Engine.mouseHeldBefore;
        }

        public static Touch[] touches
        {
            get { return (Touch[])Engine.Touches.Clone(); }
        }

        public static int touchCount
        {
            get { return Engine.Touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return Engine.Touches[index];
        }

        public static Vector3 acceleration
        {
            get { return Engine.Acceleration; }
        }
    }

    /// <summary>Typed values in memory for the program's run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Engine.Report("saved " + key + " = " + value);
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            Engine.Report("saved " + key + " = \"" + value + "\"");
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Application
    {
        public static string loadedLevelName
        {
            get { return Engine.loadedLevel; }
        }

        /// <summary>Loads the scene at the end of this frame.</summary>
        public static void LoadLevel(string name)
        {
            Engine.RequestLevel(name);
        }

        /// <summary>
        /// Nothing is opened; the URL is only reported. Unity hands the URL on to be opened.
        /// </summary>
        public static void OpenURL(string url)
        {
            Engine.Report("open URL " + url);
        }
    }

    /// <summary>Builds the placeholder prefab that src/Resources names: a file NAME.txt holding the sprite's name.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();

        public static Object Load(string path)
        {
            GameObject prefab;
            if (cache.TryGetValue(path, out prefab))
                return prefab;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file))
                return null;
            prefab = new GameObject(path, true);
            prefab.AddComponentQuiet(typeof(SpriteRenderer));
            prefab.GetComponent<SpriteRenderer>().sprite = new Sprite(File.ReadAllText(file).Trim());
            cache[path] = prefab;
            return prefab;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// This size is fixed, where Unity gives the real screen size.
        /// </summary>
        public static int width
        {
            get { return 640; }
        }

        public static int height
        {
            get { return 1136; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Report("log: " + message);
        }

        public static void LogWarning(object message)
        {
            Engine.Report("warning: " + message);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>Legacy animation: records the clip that plays; the host fires the clips' events.</summary>
    public class Animation : Behaviour
    {
        /// <summary>The default clip's name.</summary>
        public string clip = string.Empty;
        public string playing = string.Empty;

        public void Play()
        {
            Play(clip);
        }

        /// <summary>
        /// Any name starts playing, with no check for a clip of that name. Unity's Play returns
        /// false when the clip is missing.
        /// </summary>
        public void Play(string animation)
        {
            playing = animation;
            Engine.Report("animation " + name + " plays " + animation);
        }

        public void Stop()
        {
            playing = string.Empty;
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// The encoding is ignored, and FormUrlEncodedContent sends UTF-8. Unity encodes the value
        /// with the given encoding.
        /// </summary>
        public void AddField(string fieldName, string value, Encoding e)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, i.ToString()));
        }
    }

    /// <summary>A real HTTP request; done when the server answered or refused.</summary>
    public class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        private volatile bool done;

        public string url;
        public string error;

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Engine.Report("post " + url + " " + string.Join("&", form.fields.Select(f => f.Key + "=" + f.Value)));
            client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ContinueWith(t =>
            {
                // Only a request that throws sets error. An answer with an error status such as
                // 404 leaves it null, while Unity's WWW reports it.
                error = t.IsFaulted ? t.Exception.GetBaseException().Message : null;
                done = true;
            });
        }

        public bool isDone
        {
            get { return done; }
        }

        public static string EscapeURL(string s)
        {
            return System.Web.HttpUtility.UrlEncode(s, Encoding.UTF8);
        }

        /// <summary>
        /// This does nothing: the request runs on and still sets isDone. Unity's Dispose aborts the
        /// request.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
