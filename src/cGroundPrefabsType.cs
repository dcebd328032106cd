using UnityEngine;

/// <summary>
/// One entry of a ground theme's prefab list. A modified prefab may hold its mesh in parts named
/// "loftedSurface1" to "loftedSurface" + MeshCount, taken one segment at a time; the entry is a
/// class so that the factory advances the part of the entry in its list.
/// </summary>
public class cGroundPrefabsType
{
    public bool Modify;
    public string PrefabsName;
    public int MeshCount;
    public bool Invers;
    public GameObject mGameObject;

    /// <summary>
    /// Number of the part taken last; 0 before the first.
    /// </summary>
    private int mIndex;

    public cGroundPrefabsType(bool _Modify, string _PrefabsName, int _MeshCount, bool _Invers)
    {
        Modify = _Modify;
        PrefabsName = _PrefabsName;
        MeshCount = _MeshCount;
        Invers = _Invers;
        mIndex = 0;
    }

    /// <summary>
    /// Loads the prefab from Resources. The factory reads its parts' meshes and never places it.
    /// </summary>
    public void CreateGameObject()
    {
        mGameObject = Resources.Load(PrefabsName, typeof(GameObject)) as GameObject;
    }

    /// <summary>
    /// Moves to the next part and returns its number, from 1 to MeshCount. After the last part the
    /// count starts again at 1, so a prefab met again on a later pass is laid from its start.
    /// </summary>
    public int NextIndex()
    {
        if (mIndex >= MeshCount)
        {
            mIndex = 0;
        }
        mIndex++;
        return mIndex;
    }

    /// <summary>
    /// True while parts remain to be taken. A prefab without child parts is laid whole, so it has
    /// no next part.
    /// </summary>
    public bool HaveNext()
    {
        if (mGameObject == null || mGameObject.transform.childCount == 0)
        {
            return false;
        }
        return mIndex < MeshCount;
    }

    public void ResetIndex()
    {
        mIndex = 0;
    }
}
