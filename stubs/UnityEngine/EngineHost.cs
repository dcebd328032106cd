// Host-facing side of the engine stand-in, used only by host/ and tests/: resets the world, runs
// frames, sets input and sends a message (a collision, a trigger) to an object's scripts.
namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>A new empty world with its data folder; time, scene, input and the other stand-ins start over.</summary>
        public static void Reset(string _DataPath)
        {
            // The old world's objects read as destroyed, as they would in a new run of the program.
            foreach (GameObject go in World.Objects) {
                go.mDestroyed = true;
                foreach (Component c in go.mComponents) c.mDestroyed = true;
            }
            World.Objects.Clear();
            World.Behaviours.Clear();
            World.PendingDestroy.Clear();
            World.Delayed.Clear();
            World.PendingLevel = null;
            Resources.sAssets.Clear();
            Time.Reset();
            Application.sDataPath = _DataPath;
            Application.loadedLevelName = null;
            Application.IsQuitting = false;
            Input.sKeysDown.Clear();
            Input.mousePosition = Vector3.zero;
            Physics2D.gravity = new Vector2(0, -9.81f);
            Debug.Lines.Clear();
            FB.Reset();
            UnityEngine.Advertisements.Advertisement.Reset();
            AndroidJavaCall.Recorded.Clear();
        }

        /// <summary>The engine's log: every Debug.Log line since the reset, exceptions of scripts among them.</summary>
        public static System.Collections.Generic.List<string> Log { get { return Debug.Lines; } }
        /// <summary>When set, each log line is also printed.</summary>
        public static bool EchoLog { set { Debug.Echo = value; } }

        /// <summary>True once the game called Application.Quit.</summary>
        public static bool HasQuit { get { return Application.IsQuitting; } }

        public static void RunFrame() { World.RunFrame(); }

        /// <summary>One frame with the given number of physics steps: none when a frame is shorter
        /// than the fixed step, several when it is longer.</summary>
        public static void RunFrame(int _FixedSteps) { World.RunFrame(_FixedSteps); }

        /// <summary>Runs up to the given number of frames; stops early once the game has quit.</summary>
        public static void RunFrames(int _Count)
        {
            for (int i = 0; i < _Count && !Application.IsQuitting; i++) World.RunFrame();
        }

        /// <summary>Runs frames until the condition holds; false if it never did within the count.</summary>
        public static bool RunUntil(System.Func<bool> _Condition, int _MaxFrames)
        {
            for (int i = 0; i < _MaxFrames && !Application.IsQuitting; i++) {
                if (_Condition()) return true;
                World.RunFrame();
            }
            return _Condition();
        }

        /// <summary>Where the pointer is, in screen pixels.</summary>
        public static Vector3 MousePosition { set { Input.mousePosition = value; } }

        /// <summary>The key counts as pressed down during the next frame.</summary>
        public static void PressKey(KeyCode _Key) { Input.sKeysDown.Add(_Key); }

        /// <summary>Calls the named message method on every script of the object, as the engine's physics does.</summary>
        public static void Send(GameObject _Target, string _Message, params object[] _Args)
        {
            foreach (Component c in _Target.mComponents.ToArray())
                if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) World.Call((MonoBehaviour)c, _Message, _Args);
        }
    }
}
