// Stand-in for the Unity engine's Transform and RectTransform: the place of an object in the
// hierarchy and in space. Every object gets a RectTransform, so UI code finds one anywhere.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Transform keeps parent and child links and local position, rotation and scale, and derives
    /// world values by walking up the parents; RectTransform adds a size that CopyTo carries over.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal List<Transform> mChildren = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return mParent; } set { SetParent(value); } }
        public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }
        public int childCount { get { return mChildren.Count; } }
        public Transform GetChild(int _Index) { return mChildren[_Index]; }
        public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }

        public Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }

        public Quaternion rotation {
            get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 position {
            get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
            set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }
        Vector3 TransformPoint(Vector3 _Local) { return position + rotation * Vector3.Scale(lossyScale, _Local); }
        Vector3 InverseTransformPoint(Vector3 _World)
        {
            Vector3 s = lossyScale;
            Vector3 v = Quaternion.Inverse(rotation) * (_World - position);
            return new Vector3(s.x != 0 ? v.x / s.x : 0, s.y != 0 ? v.y / s.y : 0, s.z != 0 ? v.z / s.z : 0);
        }

        public void SetParent(Transform _Parent) { SetParent(_Parent, true); }
        public void SetParent(Transform _Parent, bool _WorldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            if (mParent != null) mParent.mChildren.Remove(this);
            mParent = _Parent;
            if (_Parent != null) {
                _Parent.mChildren.Add(this);
                if (_Parent.gameObject.mInWorld && !gameObject.mInWorld) gameObject.Activate();
            }
            if (_WorldPositionStays) { position = p; rotation = r; }
        }

        /// <summary>Finds a child by a path of names; a missing one is what the scene would hold: a new blank child.</summary>
        public Transform Find(string _Path)
        {
            // Unity's Find gives null for a missing child; this stub builds one, so it never gives
            // null.
            Transform t = this;
            foreach (string part in _Path.Split('/')) {
                Transform next = null;
                foreach (Transform child in t.mChildren) if (child.name == part && !child.mDestroyed) { next = child; break; }
                if (next == null) {
                    GameObject made = new GameObject(part, t.gameObject.mInWorld);
                    made.transform.mParent = t;
                    t.mChildren.Add(made.transform);
                    next = made.transform;
                }
                t = next;
            }
            return t;
        }
        public Transform FindChild(string _Name) { return Find(_Name); }

        internal virtual void CopyTo(Transform _Copy)
        {
            _Copy.localPosition = localPosition;
            _Copy.localRotation = localRotation;
            _Copy.localScale = localScale;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// The rect is always centred on the object; Unity's rect follows the pivot.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
        internal override void CopyTo(Transform _Copy)
        {
            base.CopyTo(_Copy);
            ((RectTransform)_Copy).sizeDelta = sizeDelta;
        }
    }
}
