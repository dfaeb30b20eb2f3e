// Stand-in for the Unity engine's player loop. Unity itself can't run here; this class does the
// little of its work that the game's scripts rely on: scene loading through the host's scene
// builders, Awake/Start/Update, coroutines, mouse and trigger messages, delayed destroys and
// level loads, at a fixed step of 1/60 s. The host (example/) drives it and sets its input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly this long, so the time after n frames is n/60 s, whereas
        /// Unity's frame time follows the real frame rate.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        /// <summary>The host's scene builders, by scene name.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Where each report goes as it is made (the host prints them).</summary>
        public static Action<string> Output;
        /// <summary>Everything the engine and the stand-ins reported, in order.</summary>
        public static readonly List<string> Reports = new List<string>();
        /// <summary>Exceptions the scripts threw (Unity logs them and goes on).</summary>
        public static readonly List<string> Exceptions = new List<string>();

        public static Vector3 MousePosition;
        public static bool MouseHeld;
        public static Touch[] Touches = new Touch[0];
        public static Vector3 Acceleration;

        internal static bool mouseHeldBefore;
        internal static long frame;
        internal static double time;
        internal static double levelStart;
        internal static System.Random random = new System.Random(0);
        internal static string loadedLevel = string.Empty;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<Collider2D, Vector3> colliderPositions = new Dictionary<Collider2D, Vector3>();
        private static readonly HashSet<Collider2D> movedColliders = new HashSet<Collider2D>();
        private static HashSet<KeyValuePair<Collider2D, Collider2D>> contacts = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
        private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        private static string pendingLevel;
        private static bool loading;
        private static GameObject mouseDownHit;
        private static GameObject lastHit;

        public static string LoadedLevel
        {
            get { return loadedLevel; }
        }

        /// <summary>Forgets everything: scene, time, saved preferences, sounds and reports.</summary>
        public static void Reset()
        {
            ClearScene();
            Reports.Clear();
            Exceptions.Clear();
            PlayerPrefs.DeleteAll();
            AudioController.playing.Clear();
            AudioController.categories.Clear();
            Resources.cache.Clear();
            random = new System.Random(0);
            pendingLevel = null;
            loadedLevel = string.Empty;
            frame = 0;
            time = 0;
            levelStart = 0;
            MousePosition = Vector3.zero;
            MouseHeld = mouseHeldBefore = false;
            Touches = new Touch[0];
            Acceleration = Vector3.zero;
        }

        private static void ClearScene()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var c in go.components)
                    c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroys.Clear();
            colliderPositions.Clear();
            movedColliders.Clear();
            contacts.Clear();
            mouseDownHit = lastHit = null;
        }

        public static void Report(string line)
        {
            Reports.Add(line);
            if (Output != null)
                Output(line);
        }

        internal static void LogError(string message)
        {
            Report("error: " + message);
        }

        /// <summary>Loads a scene at once (the host's start); returns false if no builder has it.</summary>
        public static bool LoadLevel(string name)
        {
            Action build;
            if (!Scenes.TryGetValue(name, out build))
            {
                Report("scene " + name + " can't be built yet");
                return false;
            }
            ClearScene();
            levelStart = time;
            loadedLevel = name;
            Report("scene: " + name);
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (var mb in behaviours.ToArray())
                if (!mb.awakened && !mb.destroyed && mb.gameObject.activeInHierarchy)
                    Awake(mb);
            return true;
        }

        internal static void RequestLevel(string name)
        {
            pendingLevel = name;
        }

        public static void Frame()
        {
            frame++;
            time = frame * (double)FrameTime;

            foreach (var mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awakened && !mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    object result = Call(mb, "Start", null);
                    if (result is IEnumerator)
                        StartCoroutine(mb, (IEnumerator)result);
                }
            }
            foreach (var mb in behaviours.ToArray())
                if (!mb.destroyed && mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
                    Call(mb, "Update", null);
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || co.steppedFrame == frame)
                    continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    Stop(co);
                    continue;
                }
                if (Ready(co))
                    Step(co);
            }
            MouseMessages();
            Triggers();
            foreach (var d in destroys.ToArray())
            {
                if (d.Value <= time + 1e-9)
                {
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
            mouseHeldBefore = MouseHeld;
            Touches = new Touch[0];
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadLevel(level);
            }
        }

        /// <summary>Runs frames for the given game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++)
                Frame();
        }

        /// <summary>Sends a message to every active script, as the app going to or back from the background.</summary>
        public static void Broadcast(string method, object arg)
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    Send(go, method, arg);
        }

        /// <summary>The scene's objects, active or not, in the order they were made.</summary>
        public static GameObject[] AllObjects()
        {
            return objects.ToArray();
        }

        internal static List<GameObject> SceneObjects()
        {
            return objects;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Added(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || c.gameObject.isAsset)
                return;
            behaviours.Add(mb);
            if (!loading && c.gameObject.activeInHierarchy)
                Awake(mb);
        }

        internal static void Activated(GameObject go)
        {
            if (loading || go.isAsset || !go.activeInHierarchy)
                return;
            foreach (var c in go.components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb != null && !mb.awakened && !mb.destroyed && go.activeInHierarchy)
                {
                    if (!behaviours.Contains(mb))
                        behaviours.Add(mb);
                    Awake(mb);
                }
            }
            foreach (Transform child in go.transform)
                Activated(child.gameObject);
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (var co in coroutines.ToArray())
                if (!co.owner.gameObject.activeInHierarchy)
                    Stop(co);
        }

        /// <summary>
        /// Unlike Unity, no OnEnable follows Awake, and this engine itself never sends OnEnable or
        /// OnDisable.
        /// </summary>
        private static void Awake(MonoBehaviour mb)
        {
            mb.awakened = true;
            Call(mb, "Awake", null);
        }

        /// <summary>What Unity's serializer gives a new component: empty arrays, lists and strings.</summary>
        internal static void Deserialize(Component c)
        {
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.GetValue(c) != null)
                        continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                        continue;
                    // Only array, string and List<> fields are filled. Unlike Unity's serializer,
                    // a field of a [Serializable] class type is left null.
                    if (f.FieldType.IsArray)
                        f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType == typeof(string))
                        f.SetValue(c, string.Empty);
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            }
        }

        //--------------------------
        // Messages
        //--------------------------
        private static MethodInfo Find(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                    break;
            }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a message method if the script has it; exceptions are reported, as Unity logs them.</summary>
        private static object Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null)
                return null;
            try
            {
                return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Fault(mb.GetType().Name + "." + name, e.InnerException);
                return null;
            }
        }

        private static void Fault(string where, Exception e)
        {
            string line = "exception in " + where + ": " + e.GetType().Name + ": " + e.Message;
            Exceptions.Add(line + "\n" + e.StackTrace);
            Report(line);
        }

        /// <summary>Calls the method on every script of an active object; false when none has it.</summary>
        internal static bool Send(GameObject go, string name, object arg)
        {
            bool received = false;
            if (!go.activeInHierarchy)
                return false;
            foreach (var c in go.components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed || Find(mb.GetType(), name) == null)
                    continue;
                received = true;
                Call(mb, name, arg);
            }
            return received;
        }

        //--------------------------
        // Coroutines
        //--------------------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        private static bool Ready(Coroutine co)
        {
            object w = co.waitingFor;
            if (w is WaitForSeconds)
                return time + 1e-9 >= co.resumeAt;
            if (w is Coroutine)
                return ((Coroutine)w).done;
            if (w is WWW)
                return ((WWW)w).isDone;
            return true;
        }

        private static void Step(Coroutine co)
        {
            co.steppedFrame = frame;
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Fault(co.owner.GetType().Name + " coroutine", e);
                more = false;
            }
            if (!more)
            {
                Stop(co);
                return;
            }
            co.waitingFor = co.routine.Current;
            if (co.waitingFor is WaitForSeconds)
                co.resumeAt = time + ((WaitForSeconds)co.waitingFor).seconds;
        }

        private static void Stop(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        //--------------------------
        // Destroy
        //--------------------------
        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null)
                return;
            destroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }

        /// <summary>
        /// Unlike Unity, no OnDestroy or OnDisable message reaches the destroyed scripts.
        /// </summary>
        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            var go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform)
                    DestroyNow(child.gameObject);
                go.transform.SetParentLocal(null);
                foreach (var c in go.components)
                    c.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
            }
            else
            {
                var c = (Component)obj;
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        //--------------------------
        // Mouse and trigger messages
        //--------------------------
        /// <summary>The object whose collider (2D or 3D) lies under the point, nearest the camera.</summary>
        public static GameObject HitAt(Vector3 point)
        {
            // Unlike Unity, which raycasts from the camera through the mouse, this tests the point
            // with each enabled collider's own Contains on every active object and keeps the
            // smallest world z. On a tie the later object wins, because z <= bestZ replaces the
            // earlier one.
            GameObject best = null;
            float bestZ = float.MaxValue;
            foreach (var go in objects)
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (var c in go.components)
                {
                    var c2 = c as Collider2D;
                    var c3 = c as Collider;
                    if ((c2 != null && c2.enabled && c2.Contains(point)) || (c3 != null && c3.enabled && c3.Contains(point)))
                    {
                        float z = go.transform.position.z;
                        if (z <= bestZ)
                        {
                            best = go;
                            bestZ = z;
                        }
                    }
                }
            }
            return best;
        }

        /// <summary>
        /// Only OnMouseDown, OnMouseDrag, OnMouseUp and OnMouseExit are sent; Unity's OnMouseEnter,
        /// OnMouseOver and OnMouseUpAsButton never are. As in Unity, OnMouseUp goes to the object
        /// that was pressed, even when the mouse is released elsewhere.
        /// </summary>
        private static void MouseMessages()
        {
            GameObject hit = HitAt(MousePosition);
            if (MouseHeld && !mouseHeldBefore)
            {
                if (hit != null)
                {
                    mouseDownHit = hit;
                    Send(hit, "OnMouseDown", null);
                }
            }
            else if (!MouseHeld)
            {
                if (mouseDownHit != null)
                {
                    GameObject down = mouseDownHit;
                    mouseDownHit = null;
                    Send(down, "OnMouseUp", null);
                }
            }
            else if (mouseDownHit != null)
            {
                Send(mouseDownHit, "OnMouseDrag", null);
            }
            if (hit != lastHit && lastHit != null)
                Send(lastHit, "OnMouseExit", null);
            lastHit = hit;
        }

        /// <summary>
        /// Unlike Unity, no Rigidbody2D or trigger flag is needed here, and no OnTriggerStay2D is
        /// sent. A pair is tested only when at least one of its colliders has moved since it was
        /// first seen, and movedColliders is emptied only with the scene, so two colliders that
        /// never move never get OnTriggerEnter2D.
        /// </summary>
        private static void Triggers()
        {
            var live = new List<Collider2D>();
            foreach (var go in objects)
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (var c in go.components)
                {
                    var col = c as Collider2D;
                    if (col == null || !col.enabled)
                        continue;
                    live.Add(col);
                    Vector3 pos = col.transform.position;
                    Vector3 before;
                    if (colliderPositions.TryGetValue(col, out before) && before != pos)
                        movedColliders.Add(col);
                    colliderPositions[col] = pos;
                }
            }
            var now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
            var entered = new List<KeyValuePair<Collider2D, Collider2D>>();
            foreach (var a in live)
            {
                if (!movedColliders.Contains(a))
                    continue;
                foreach (var b in live)
                {
                    if (a == b || (movedColliders.Contains(b) && b.GetHashCode() < a.GetHashCode()) || !a.Overlaps(b))
                        continue;
                    var pair = a.GetHashCode() < b.GetHashCode()
                        ? new KeyValuePair<Collider2D, Collider2D>(a, b)
                        : new KeyValuePair<Collider2D, Collider2D>(b, a);
                    now.Add(pair);
                    if (!contacts.Contains(pair))
                        entered.Add(pair);
                }
            }
            // A pair that no longer overlaps while both colliders are still on has exited.
            var exited = contacts.Where(p => !now.Contains(p) && live.Contains(p.Key) && live.Contains(p.Value)).ToList();
            contacts = now;
            foreach (var pair in entered)
            {
                if (pair.Key.destroyed || pair.Value.destroyed)
                    continue;
                Send(pair.Key.gameObject, "OnTriggerEnter2D", pair.Value);
                Send(pair.Value.gameObject, "OnTriggerEnter2D", pair.Key);
            }
            foreach (var pair in exited)
            {
                Send(pair.Key.gameObject, "OnTriggerExit2D", pair.Value);
                Send(pair.Value.gameObject, "OnTriggerExit2D", pair.Key);
            }
        }
    }
}
