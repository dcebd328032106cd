// Stand-in for the Unity engine's Component and Behaviour: a part of a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.transform; } }
        public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
        public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public Component GetComponent(System.Type _Type) { return mGameObject.GetComponent(_Type); }
        public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }

        /// <summary>A field-by-field copy for Instantiate; a MonoBehaviour forgets its run state.</summary>
        internal virtual Component CloneFor(GameObject _Owner)
        {
            // The copy shares every reference field with the original unless an override replaces
            // it, as Button and MeshFilter do; Unity's Instantiate gives copies of serialized
            // arrays and lists.
            Component copy = (Component)MemberwiseClone();
            copy.mGameObject = _Owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;
        public bool enabled {
            get { return mEnabled; }
            set {
                if (mEnabled == value) return;
                mEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && gameObject.activeInHierarchy) {
                    if (value) { mb.EnsureAwake(); World.Call(mb, "OnEnable"); } else World.Call(mb, "OnDisable");
                }
            }
        }
    }
}
