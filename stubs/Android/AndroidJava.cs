// Stand-in for the engine's bridge to Android Java (AndroidJavaClass, AndroidJavaObject): there is
// no Java here, so nothing runs and nothing starts. Every object made and every call is recorded in
// AndroidJavaCall.Recorded, in order, so a test can read back what the game asked of the device.
// A call that returns a Java object gives a new AndroidJavaObject named after where it came from
// ("android.net.Uri.parse"); a static string field gives "class.FIELD"; other results are default.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// One recorded step. Kind is "new", "Call", "CallStatic" or "GetStatic"; Target is the object
    /// or class it was made on; Result what it returned (null for "new" and void calls).
    /// </summary>
    public class AndroidJavaCall
    {
        public static readonly List<AndroidJavaCall> Recorded = new List<AndroidJavaCall>();

        public string ClassName;
        public string Kind;
        public string Method;
        public object[] Arguments;
        public object Target;
        public object Result;

        internal static T Record<T>(object _Target, string _ClassName, string _Kind, string _Method, object[] _Arguments)
        {
            string lOrigin = _ClassName + "." + _Method;
            object lResult = null;
            if (typeof(T) == typeof(AndroidJavaObject))
                lResult = AndroidJavaObject.Returned(lOrigin);
            else if (typeof(T) == typeof(string))
                lResult = lOrigin;

            Recorded.Add(new AndroidJavaCall { ClassName = _ClassName, Kind = _Kind, Method = _Method,
                Arguments = _Arguments ?? new object[0], Target = _Target, Result = lResult });
            return lResult == null ? default(T) : (T)lResult;
        }
    }

    public class AndroidJavaObject
    {
        public string ClassName { get; private set; }

        public AndroidJavaObject(string _ClassName, params object[] _Args)
        {
            ClassName = _ClassName;
            AndroidJavaCall.Recorded.Add(new AndroidJavaCall { ClassName = _ClassName, Kind = "new", Method = "<init>",
                Arguments = _Args ?? new object[0], Target = this });
        }

        private AndroidJavaObject()
        {
        }

        /// <summary>
        /// A returned object: recorded as the call's result, not as a new one.
        /// </summary>
        internal static AndroidJavaObject Returned(string _Origin)
        {
            return new AndroidJavaObject { ClassName = _Origin };
        }

        public void Call(string _Method, params object[] _Args)
        {
            AndroidJavaCall.Record<object>(this, ClassName, "Call", _Method, _Args);
        }

        public T Call<T>(string _Method, params object[] _Args)
        {
            return AndroidJavaCall.Record<T>(this, ClassName, "Call", _Method, _Args);
        }
    }

    public class AndroidJavaClass
    {
        public string ClassName { get; private set; }

        public AndroidJavaClass(string _ClassName)
        {
            ClassName = _ClassName;
            AndroidJavaCall.Recorded.Add(new AndroidJavaCall { ClassName = _ClassName, Kind = "new", Method = "<class>",
                Arguments = new object[0], Target = this });
        }

        public T GetStatic<T>(string _FieldName)
        {
            return AndroidJavaCall.Record<T>(this, ClassName, "GetStatic", _FieldName, null);
        }

        public T CallStatic<T>(string _Method, params object[] _Args)
        {
            return AndroidJavaCall.Record<T>(this, ClassName, "CallStatic", _Method, _Args);
        }
    }
}
