// Stand-in for the Unity engine's Object: the base of every engine object. Destroyed objects
// compare equal to null, Instantiate deep-copies a hierarchy, Destroy takes effect at the end of
// the frame. Written from the game's calls; no Unity code.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// World holds the live GameObjects and the pending and delayed destroy lists that Destroy
    /// fills. The Find calls walk those objects and skip inactive ones and disabled behaviours.
    /// Instantiate clones a hierarchy through a reference-keyed map, then Remap walks each copied
    /// component's fields, lists and arrays and swaps references into the clone for their copies.
    /// </summary>
    public class Object
    {
        internal bool mDestroyed;
        string mName;

        public virtual string name { get { return mName; } set { mName = value; } }

        public static implicit operator bool(Object _Object) { return !IsNull(_Object); }
        public static bool operator ==(Object _A, Object _B)
        {
            bool aNull = IsNull(_A), bNull = IsNull(_B);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(_A, _B);
        }
        public static bool operator !=(Object _A, Object _B) { return !(_A == _B); }
        public override bool Equals(object _Other) { return _Other is Object && this == (Object)_Other; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        static bool IsNull(Object _Object) { return ReferenceEquals(_Object, null) || _Object.mDestroyed; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object _Object) { if (_Object) World.PendingDestroy.Add(_Object); }
        public static void Destroy(Object _Object, float _Delay) { if (_Object) World.DestroyLater(_Object, _Delay); }
        public static void DontDestroyOnLoad(Object _Object)
        {
            GameObject go = _Object as GameObject ?? (_Object as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.mKeepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(System.Type _Type)
        {
            foreach (Object o in FindAll(_Type)) return o;
            // When nothing is found, a non-abstract engine component type is created on a new
            // GameObject named after the type, so such types never give null here; Unity returns
            // null.
            if (World.IsEngineType(_Type) && typeof(Component).IsAssignableFrom(_Type) && !_Type.IsAbstract)
                return new GameObject(_Type.Name).AddComponent(_Type);
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Object o in FindAll(typeof(T))) found.Add((T)o);
            return found.ToArray();
        }
        static IEnumerable<Object> FindAll(System.Type _Type)
        {
            foreach (GameObject go in World.Objects.ToArray()) {
                if (!go || !go.activeInHierarchy) continue;
                if (_Type.IsAssignableFrom(typeof(GameObject))) { yield return go; continue; }
                foreach (Component c in go.mComponents.ToArray())
                    if (_Type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled)) yield return c;
            }
        }

        public static T Instantiate<T>(T _Original) where T : Object { return (T)Instantiate((Object)_Original); }
        public static Object Instantiate(Object _Original, Vector3 _Position, Quaternion _Rotation)
        {
            Object copy = Instantiate(_Original);
            Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
            t.position = _Position;
            t.rotation = _Rotation;
            return copy;
        }
        public static Object Instantiate(Object _Original)
        {
            GameObject go = _Original as GameObject;
            if (go == null) {
                if (_Original is Component) {
                    Component c = (Component)_Original;
                    GameObject copy = (GameObject)Instantiate(c.gameObject);
                    return copy.mComponents[c.gameObject.mComponents.IndexOf(c)];
                }
                Object asset = (Object)_Original.MemberwiseClone();
                return asset;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = go.CloneInto(null, map, true);
            clone.name = go.name + "(Clone)";
            foreach (Object copied in map.Values) {
                if (copied is Component && !(copied is Transform)) World.Remap((Component)copied, map);
            }
            clone.Activate();
            return clone;
        }
    }

    /// <summary>The world of live objects, the frame's destroy list and the engine-type test.</summary>
    internal static partial class World
    {
        public static List<GameObject> Objects = new List<GameObject>();
        public static List<Object> PendingDestroy = new List<Object>();
        public static List<KeyValuePair<float, Object>> Delayed = new List<KeyValuePair<float, Object>>();

        public static bool IsEngineType(System.Type _Type) { return _Type.Assembly == typeof(World).Assembly; }

        public static void DestroyLater(Object _Object, float _Delay)
        {
            Delayed.Add(new KeyValuePair<float, Object>(Time.time + _Delay, _Object));
        }

        public static void DestroyNow(Object _Object)
        {
            if (!_Object) return;
            if (_Object is GameObject) ((GameObject)_Object).DestroyAll();
            else if (_Object is Component) ((Component)_Object).gameObject.RemoveComponent((Component)_Object);
            else _Object.mDestroyed = true;
        }

        /// <summary>Points the fields of a copied component at the copies of what they referred to.</summary>
        public static void Remap(Component _Component, Dictionary<Object, Object> _Map)
        {
            for (System.Type t = _Component.GetType(); t != null && t != typeof(Component); t = t.BaseType) {
                foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    object value = fi.GetValue(_Component);
                    if (value is Object) {
                        Object mapped;
                        if (_Map.TryGetValue((Object)value, out mapped)) fi.SetValue(_Component, mapped);
                    } else if (value is IList && !(value is string) && fi.FieldType.IsGenericType
                               && typeof(Object).IsAssignableFrom(fi.FieldType.GetGenericArguments()[0])) {
                        IList copy = (IList)System.Activator.CreateInstance(fi.FieldType);
                        foreach (object item in (IList)value) {
                            Object mapped;
                            copy.Add(item is Object && _Map.TryGetValue((Object)item, out mapped) ? mapped : item);
                        }
                        fi.SetValue(_Component, copy);
                    } else if (value is System.Array && typeof(Object).IsAssignableFrom(fi.FieldType.GetElementType())) {
                        System.Array array = (System.Array)((System.Array)value).Clone();
                        for (int i = 0; i < array.Length; i++) {
                            Object mapped;
                            if (array.GetValue(i) is Object && _Map.TryGetValue((Object)array.GetValue(i), out mapped)) array.SetValue(mapped, i);
                        }
                        fi.SetValue(_Component, array);
                    }
                }
            }
        }
    }
}
