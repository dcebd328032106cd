// Stand-in for the Unity engine's frame loop and static services: Time, Application (scenes,
// data path, quit), Input, Screen, Debug, Resources, Physics2D. Scenes hold nothing: loading
// one only destroys the objects not kept by DontDestroyOnLoad.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static partial class World
    {
        public static List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();
        public static string PendingLevel;

        static MethodInfo Find(System.Type _Type, string _Name, int _Args)
        {
            string key = _Type.FullName + ":" + _Name + ":" + _Args;
            MethodInfo found;
            if (sMethods.TryGetValue(key, out found)) return found;
            for (System.Type t = _Type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == _Name && mi.GetParameters().Length == _Args) { found = mi; break; }
            sMethods[key] = found;
            return found;
        }

        /// <summary>Calls a message method if the script has one; an exception is logged, as the engine does.</summary>
        public static bool Call(MonoBehaviour _Target, string _Name, params object[] _Args)
        {
            MethodInfo mi = Find(_Target.GetType(), _Name, _Args.Length);
            if (mi == null) return false;
            try {
                object result = mi.Invoke(_Target, _Args);
                if (result is IEnumerator && _Target.gameObject.activeInHierarchy) _Target.StartCoroutine((IEnumerator)result);
            } catch (TargetInvocationException e) {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        static bool Runs(MonoBehaviour _Mb) { return _Mb && _Mb.enabled && _Mb.gameObject.activeInHierarchy; }

        public static void RunFrame(int _FixedSteps = 1)
        {
            Time.Advance();
            MonoBehaviour[] all = Behaviours.ToArray();
            foreach (MonoBehaviour mb in all) if (Runs(mb) && !mb.mStarted) { mb.mStarted = true; Call(mb, "Start"); }
            // FixedUpdate runs exactly _FixedSteps times per frame, as the caller chooses; Unity
            // sets that count from elapsed time.
            for (int i = 0; i < _FixedSteps; i++)
                foreach (MonoBehaviour mb in all) if (Runs(mb) && mb.mStarted) Call(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in all) if (Runs(mb) && mb.mStarted) Call(mb, "Update");
            StepCoroutines(all, false);
            foreach (MonoBehaviour mb in all) if (Runs(mb) && mb.mStarted) Call(mb, "LateUpdate");
            StepCoroutines(Behaviours.ToArray(), true);
            foreach (KeyValuePair<float, Object> d in Delayed.ToArray())
                if (Time.time >= d.Key) { Delayed.Remove(d); PendingDestroy.Add(d.Value); }
            foreach (Object o in PendingDestroy.ToArray()) DestroyNow(o);
            PendingDestroy.Clear();
            if (PendingLevel != null) LoadPendingLevel();
            Behaviours.RemoveAll(mb => mb.mDestroyed);
            Input.EndFrame();
        }

        static void StepCoroutines(MonoBehaviour[] _Behaviours, bool _EndOfFrame)
        {
            foreach (MonoBehaviour mb in _Behaviours)
                foreach (Coroutine c in mb.mCoroutines.ToArray())
                    if (c.Ready(_EndOfFrame)) c.Step();
        }

        static void LoadPendingLevel()
        {
            PendingLevel = null;
            foreach (GameObject go in Objects.ToArray())
                if (go && go.transform.parent == null && !go.mKeepOnLoad) go.DestroyAll();
        }
    }

    public static class Time
    {
        public const float FrameStep = 1f / 60f;
        static float sTimeScale = 1;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale { get { return sTimeScale; } set { sTimeScale = value; } }
        internal static void Advance()
        {
            // Each frame lasts exactly 1/60 s of scaled time, not the measured frame time as in
            // Unity; with timeScale 0.5, deltaTime is about 0.0083.
            deltaTime = FrameStep * sTimeScale;
            time += deltaTime;
            unscaledTime += FrameStep;
        }
        internal static void Reset() { time = 0; deltaTime = 0; unscaledTime = 0; sTimeScale = 1; }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        internal static string sDataPath;
        public static string loadedLevelName { get; internal set; }
        internal static bool IsQuitting;
        public static int targetFrameRate;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string persistentDataPath {
            get { return sDataPath ?? System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), ".hillracer"); }
        }

        /// <summary>Records the level; the objects not kept go at the end of the frame.</summary>
        public static void LoadLevel(string _Name)
        {
            loadedLevelName = _Name;
            World.PendingLevel = _Name;
            Debug.Log("Scene loaded: " + _Name);
        }
        public static AsyncOperation LoadLevelAsync(string _Name) { return new AsyncOperation(_Name); }
        /// <summary>
        /// Only sets a flag and logs, while Unity closes the player.
        /// </summary>
        public static void Quit() { IsQuitting = true; Debug.Log("Application.Quit"); }
        /// <summary>
        /// Only logs the address; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string _Url) { Debug.Log("OpenURL " + _Url); }
    }

    /// <summary>A level loading over a few frames; its progress stops at 0.9 until it is done.</summary>
    public class AsyncOperation : YieldInstruction
    {
        readonly string mLevel;
        readonly float mStarted = Time.unscaledTime;
        bool mLoaded;
        public bool allowSceneActivation = true;
        internal AsyncOperation(string _Level) { mLevel = _Level; }
        public float progress { get { return isDone ? 1 : Mathf.Min(0.9f, (Time.unscaledTime - mStarted) * 3); } }
        public bool isDone {
            get {
                // The level loads only when isDone or progress is read, unlike Unity, which loads
                // on its own; the threshold is 0.3 s plus half a frame, about 0.308 s, so it
                // passes on the 19th frame after creation (0.317 s), not the 18th (0.300 s).
                if (!mLoaded && allowSceneActivation && Time.unscaledTime - mStarted >= 0.3f + Time.FrameStep / 2) {
                    mLoaded = true;
                    Application.LoadLevel(mLevel);
                }
                return mLoaded;
            }
        }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode _Key) { return sKeysDown.Contains(_Key); }
        internal static void EndFrame() { sKeysDown.Clear(); }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable fields; in Unity they are read-only and give the real window size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public static class Debug
    {
        internal static List<string> Lines = new List<string>();
        internal static bool Echo;
        public static void Log(object _Message)
        {
            string line = _Message == null ? "Null" : _Message.ToString();
            Lines.Add(line);
            if (Echo) System.Console.WriteLine(line);
        }
        public static void LogError(object _Message) { Log("Error: " + _Message); }
        public static void LogException(System.Exception _Exception) { Log("Exception: " + _Exception); }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
    }

    /// <summary>Every path holds a blank asset of the asked type: the same one again for the same path.</summary>
    public static class Resources
    {
        internal static Dictionary<string, Object> sAssets = new Dictionary<string, Object>();
        public static Object Load(string _Path) { return Load(_Path, typeof(GameObject)); }
        public static Object Load(string _Path, System.Type _Type)
        {
            string key = _Type.Name + ":" + _Path;
            Object asset;
            if (sAssets.TryGetValue(key, out asset)) return asset;
            string name = _Path.Substring(_Path.LastIndexOf('/') + 1);
            // Load never gives null here: an unknown path gets a fresh blank asset, where Unity
            // gives null.
            if (_Type == typeof(Texture2D)) asset = new Texture2D(128, 128);
            else if (_Type == typeof(Sprite)) asset = Sprite.Create(new Texture2D(128, 128), new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
            else if (_Type == typeof(GameObject)) asset = new GameObject(name, false);
            else asset = (Object)System.Activator.CreateInstance(_Type, true);
            asset.name = name;
            sAssets[key] = asset;
            return asset;
        }
    }
}

namespace UnityEngine
{
    /// <summary>Quality settings: held, nothing is rendered.</summary>
    public static class QualitySettings
    {
        public static int vSyncCount;
        public static int antiAliasing;
        public static int shadowCascades;
        public static float shadowDistance;
    }
}
