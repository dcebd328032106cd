/*
 * Shared base for ground types: a subclass fills Grounds and the tuning overrides, and this class
 * turns a sequence index into a placed ground object. CreateGround takes a pooled object at a
 * coordinate. Modifiable types get a mesh copied from their prefab and are reshaped later by the
 * builder. Other types are fixed prefabs whose next coordinate is computed here.
 */
using UnityEngine;
public abstract class cBaseGroundFactory : Object
{
    /// <summary>
    /// Set by the subclass constructor; its order defines the ground sequence, and its length is
    /// GetGroundCount.
    /// </summary>
    protected cGroundPrefabsType[] Grounds;
    public cGroundEntity GroundData;
    public cTypeID GroundID;

    protected string GroundSmokePrefabNameBack;
    protected string GroundSmokePrefabNameFront;
    protected bool Loaded;

    public abstract cGroundEntity CreateGroundData();
    public abstract float GetColliderOffset();
    public abstract float GetIncrametRatio();
    public abstract float GroundPrefabsLength();
    public abstract float GetGoldRatio();
    public abstract int GetFuelRatio();
    public abstract int GetMagnetRatio();
    public abstract Vector2 GetGravity();
    public abstract string GetBackgroundSprite();
    public abstract string GetGroundMaterial();
    public abstract int UnRepeatablePrefabCount();
    public abstract Vector3 GetStartPosition();
    public // Constructor Class
        cBaseGroundFactory(cTypeID _GroundID)

    {
        GroundID = _GroundID;
        // This runs before the subclass constructor body, so Grounds is still null when the
        // override executes.
        GroundData = CreateGroundData();
    }
    public void ResetPrefabsIndexes()
    {
        for (int i = 0; i < Grounds.Length; i++)
        {
            Grounds[i].ResetIndex();
        }
    }
    public cGroundEntity GetGroundData()
    {
        return GroundData;
    }
    public cCreateGround_Result CreateGround(Vector3 _Coordinate, int _Index)
    {
        cGroundPrefabsType _GroundPrefabsType = GetPrefabTypeByIndex(_Index);
        // Modify decides the path: either a pooled free mesh that the builder reshapes, or a fixed
        // prefab instance.
        if (_GroundPrefabsType.Modify)
        {
            cFreeMeshControllerToGameObjectMatcher _FreeMeshControllerToGameObjectMatcher = GroundPooling.Manager.CreateDisabledGround();
            _FreeMeshControllerToGameObjectMatcher.mGameObject.transform.position = _Coordinate;
            MeshFilter _Filter = (MeshFilter)_FreeMeshControllerToGameObjectMatcher.mGameObject.GetComponent(typeof(MeshFilter));

            GameObject _GroundPrefab = _GroundPrefabsType.mGameObject;
            // For a multi-part prefab, the next part is the child named loftedSurface followed by
            // the value of NextIndex().
            if (_GroundPrefabsType.MeshCount > 0)
            {
                if (_GroundPrefab.transform.childCount > 0)
                {
                    GameObject _NextMeshTypeGameObject = _GroundPrefab.transform.Find("loftedSurface" + _GroundPrefabsType.NextIndex()).gameObject;
                    if (_NextMeshTypeGameObject != null)
                    {
                        _GroundPrefab = _NextMeshTypeGameObject;
                    }
                }
            }
            MeshFilter _OriginFilter = (MeshFilter)_GroundPrefab.GetComponent(typeof(MeshFilter));
            _Filter.mesh = _OriginFilter.sharedMesh;

            // ChangeIndex is the inverse of HaveNext(), so the builder keeps requesting the same
            // entry while HaveNext() is true.
            return new cCreateGround_Result(_FreeMeshControllerToGameObjectMatcher.mGameObject, _Coordinate, true, !_GroundPrefabsType.HaveNext(), _GroundPrefabsType.Invers);
        }
        else
        {


            GameObject _NewGround = NoModifiedGroundPooling.Manager.CreateDisabledGround(_GroundPrefabsType.PrefabsName);
            _NewGround.transform.position = _Coordinate;
            // The next coordinate sits one prefab length along x, minus a 0.01 gap: a length of 10
            // gives x + 999.99.
            Vector3 _NewGroundPosition = new Vector3(_Coordinate.x + ((GroundPrefabsLength() * 100) - 0.01f), _Coordinate.y, _Coordinate.z);


            // ChangeVertice false tells the builder to skip reshaping and use this coordinate;
            // ChangeIndex true moves the builder to the next entry.
            return new cCreateGround_Result(_NewGround, _NewGroundPosition, false, true, _GroundPrefabsType.Invers);
        }
    }
    public void InistateAll()
    {
        for (int i = 0; i < Grounds.Length; i++)
        {
            Grounds[i].CreateGameObject();
        }
    }

    /// <summary>
    /// Instantiates the smoke prefab with emission off and the object inactive, leaving activation
    /// to the caller; the Front variant differs only in the prefab path.
    /// </summary>
    public GameObject CreateGroundParticalEffect_Back()
    {
        GameObject _GroundParticalEffectPrefab = (GameObject)Resources.Load(GroundSmokePrefabNameBack,
            typeof(GameObject));
        GameObject _GroundParticalEffect = GameObject.Instantiate(_GroundParticalEffectPrefab) as GameObject;
        GameObject _GroundParticalEffectChild = _GroundParticalEffect.transform.Find("Particles").gameObject;
        ParticleSystem _ParticleSystem = _GroundParticalEffectChild.GetComponent<ParticleSystem>();
        _ParticleSystem.enableEmission = false;
        _GroundParticalEffect.SetActive(false);
        return _GroundParticalEffect;
    }
    public GameObject CreateGroundParticalEffect_Front()
    {
        GameObject _GroundParticalEffectPrefab = (GameObject)Resources.Load(GroundSmokePrefabNameFront,
            typeof(GameObject));
        GameObject _GroundParticalEffect = GameObject.Instantiate(_GroundParticalEffectPrefab) as GameObject;
        GameObject _GroundParticalEffectChild = _GroundParticalEffect.transform.Find("Particles").gameObject;
        ParticleSystem _ParticleSystem = _GroundParticalEffectChild.GetComponent<ParticleSystem>();
        _ParticleSystem.enableEmission = false;
        _GroundParticalEffect.SetActive(false);
        return _GroundParticalEffect;
    }
    public cGroundPrefabsType GetPrefabTypeByIndex(int _Index)
    {
        // Past the end, indexes wrap only over the repeatable tail: Land index 30 gives 24 % 21 +
        // 6 = entry 9. This needs a non-negative index and fewer unrepeatable entries than
        // entries, or the modulo divides by zero.
        if (_Index >= Grounds.Length)
        {
            int _UnRepeatablePrefabCount = UnRepeatablePrefabCount();
            int _Counter = _Index - _UnRepeatablePrefabCount;
            int _RepeatablePrefabCount = Grounds.Length - _UnRepeatablePrefabCount;
            return Grounds[(_Counter) % (_RepeatablePrefabCount) + _UnRepeatablePrefabCount];
        }
        return Grounds[_Index % Grounds.Length];
    }
    public int GetGroundCount()
    {
        return Grounds.Length;
    }
}
/// <summary>
/// CreateGround's result: the object, the next coordinate (used only when ChangeVertice is false),
/// the reshape and advance flags, and Invers copied from the type.
/// </summary>
public struct cCreateGround_Result
{
    public GameObject mGameObject;
    public Vector3 LastCoordinate;
    public bool ChangeVertice;
    public bool ChangeIndex;
    public bool Invers;
    public cCreateGround_Result(GameObject _GameObject, Vector3 _LastCoordinate, bool _ChangeVertice, bool _ChangeIndex, bool _Invers)
    {
        mGameObject = _GameObject;
        LastCoordinate = _LastCoordinate;
        ChangeVertice = _ChangeVertice;
        ChangeIndex = _ChangeIndex;
        Invers = _Invers;
    }
    static public cCreateGround_Result Null = new cCreateGround_Result();
}
