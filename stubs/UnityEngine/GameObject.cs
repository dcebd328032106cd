// Stand-in for the Unity engine's GameObject: a named, tagged holder of components, active or not,
// in the world or (when loaded from Resources) an asset whose scripts do not run.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps components in a list headed by the Transform, plus a flag marking membership in
    /// World.Objects, so clones made outside the world run no scripts until Activate. Several
    /// lookups create objects where Unity returns null.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal bool mInWorld;
        internal bool mKeepOnLoad;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string _Name) : this(_Name, true) { }

        internal GameObject(string _Name, bool _InWorld)
        {
            name = _Name;
            mInWorld = _InWorld;
            // Every object gets a RectTransform here, where Unity gives ordinary objects a plain
            // Transform.
            Transform t = new RectTransform();
            t.mGameObject = this;
            mComponents.Add(t);
            if (mInWorld) World.Objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)mComponents[0]; } }
        public bool activeSelf { get { return mActiveSelf; } }
        public bool activeInHierarchy {
            get {
                for (Transform t = transform; t != null; t = t.parent) if (!t.gameObject.mActiveSelf) return false;
                return mInWorld && !mDestroyed;
            }
        }

        public void SetActive(bool _Value)
        {
            if (_Value == mActiveSelf) return;
            List<GameObject> before = AllInHierarchy(true);
            mActiveSelf = _Value;
            foreach (GameObject go in before) go.NotifyActivation(_Value);
            if (_Value) foreach (GameObject go in AllInHierarchy(true)) if (!before.Contains(go)) go.NotifyActivation(true);
        }

        void NotifyActivation(bool _Value)
        {
            foreach (Component c in mComponents.ToArray()) {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || !mb.enabled) continue;
                if (_Value) { if (activeInHierarchy) { mb.EnsureAwake(); World.Call(mb, "OnEnable"); } }
                else { mb.StopAllCoroutines(); World.Call(mb, "OnDisable"); }
            }
        }

        /// <summary>Objects of this hierarchy that are active in it (or all, for a deactivation).</summary>
        List<GameObject> AllInHierarchy(bool _ActiveOnly)
        {
            List<GameObject> list = new List<GameObject>();
            Collect(this, list, _ActiveOnly);
            return list;
        }
        static void Collect(GameObject _Go, List<GameObject> _List, bool _ActiveOnly)
        {
            if (_ActiveOnly && !_Go.activeInHierarchy) return;
            _List.Add(_Go);
            foreach (Transform child in _Go.transform.mChildren.ToArray()) Collect(child.gameObject, _List, _ActiveOnly);
        }

        /// <summary>Wakes the scripts of a new hierarchy: Awake then OnEnable on the active ones.</summary>
        internal void Activate()
        {
            foreach (GameObject go in AllInHierarchy(false)) { go.mInWorld = true; if (!World.Objects.Contains(go)) World.Objects.Add(go); }
            foreach (GameObject go in AllInHierarchy(true)) go.NotifyActivation(true);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(System.Type _Type)
        {
            Component c = (Component)System.Activator.CreateInstance(_Type, true);
            c.mGameObject = this;
            mComponents.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && activeInHierarchy) { mb.EnsureAwake(); if (mb.enabled && !mb.mDestroyed) World.Call(mb, "OnEnable"); }
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(System.Type _Type)
        {
            foreach (Component c in mComponents) if (_Type.IsInstanceOfType(c) && !c.mDestroyed) return c;
            // A missing concrete engine component other than MonoBehaviour is added and returned
            // here; Unity returns null instead.
            if (World.IsEngineType(_Type) && !_Type.IsAbstract && typeof(Component).IsAssignableFrom(_Type) && _Type != typeof(MonoBehaviour)) {
                return AddComponent(_Type);
            }
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in mComponents) if (c is T && !c.mDestroyed) list.Add((T)(object)c);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>()
        {
            foreach (GameObject go in AllInHierarchy(true))
                foreach (Component c in go.mComponents) if (c is T && !c.mDestroyed) return (T)(object)c;
            return default(T);
        }

        public static GameObject Find(string _Name)
        {
            foreach (GameObject go in World.Objects) if (go && go.activeInHierarchy && go.name == _Name) return go;
            // Finding no active object of that name makes a new one in the world in this stub;
            // Unity returns null.
            return new GameObject(_Name);
        }
        public static GameObject FindGameObjectWithTag(string _Tag)
        {
            foreach (GameObject go in World.Objects) if (go && go.activeInHierarchy && go.tag == _Tag) return go;
            // Likewise a missing tag yields a new object with that name and tag, not null as in
            // Unity.
            GameObject made = new GameObject(_Tag);
            made.tag = _Tag;
            return made;
        }

        internal void RemoveComponent(Component _Component)
        {
            MonoBehaviour mb = _Component as MonoBehaviour;
            if (mb != null) {
                if (mb.enabled && activeInHierarchy) World.Call(mb, "OnDisable");
                if (mb.mAwoken) World.Call(mb, "OnDestroy");
                mb.StopAllCoroutines();
            }
            _Component.mDestroyed = true;
            mComponents.Remove(_Component);
        }

        internal void DestroyAll()
        {
            if (mDestroyed) return;
            foreach (Transform child in transform.mChildren.ToArray()) child.gameObject.DestroyAll();
            bool wasActive = activeInHierarchy;
            foreach (Component c in mComponents.ToArray()) {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) {
                    if (wasActive && mb.enabled) World.Call(mb, "OnDisable");
                    if (mb.mAwoken) World.Call(mb, "OnDestroy");
                    mb.StopAllCoroutines();
                }
                c.mDestroyed = true;
            }
            if (transform.mParent != null) transform.mParent.mChildren.Remove(transform);
            mDestroyed = true;
            World.Objects.Remove(this);
        }

        /// <summary>Copies this hierarchy: new objects, components copied field by field.</summary>
        internal GameObject CloneInto(Transform _Parent, Dictionary<Object, Object> _Map, bool _Root)
        {
            GameObject copy = new GameObject(name, false);
            copy.mActiveSelf = mActiveSelf;
            copy.tag = tag;
            copy.layer = layer;
            _Map[this] = copy;
            _Map[transform] = copy.transform;
            transform.CopyTo(copy.transform);
            if (_Parent != null) copy.transform.SetParent(_Parent, false);
            foreach (Component c in mComponents) {
                if (c is Transform) continue;
                Component cc = c.CloneFor(copy);
                copy.mComponents.Add(cc);
                _Map[c] = cc;
            }
            foreach (Transform child in transform.mChildren) child.gameObject.CloneInto(copy.transform, _Map, false);
            return copy;
        }
    }
}
