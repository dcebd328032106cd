/*
 * Pools magnet objects made from one prefab. Awake creates PooledAmount inactive copies and then
 * sets Manager. CreateMagnet reuses the first copy that is not active in the hierarchy, places it
 * and activates it. A magnet counts as free again once it is inactive.
 */
using System.Collections.Generic;
using UnityEngine;

public class MagnetPooling : MonoBehaviour
{
    public static MagnetPooling Manager;

    public GameObject Pooled_MagnetObject;

    public List<GameObject> Magnet_PooledObjects;

    public int PooledAmount = 5;

    /// <summary>
    /// When true, a new copy is added whenever all copies are active, so the pool can grow without
    /// limit. When false, requests beyond the existing copies get null.
    /// </summary>
    public bool CanGrowUp = true;

    void Awake()
    {
        Magnet_PooledObjects = new List<GameObject>();

        InitializePoolObject(Magnet_PooledObjects, Pooled_MagnetObject);

        Manager = this;
    }

    // Use this for initialization
    void Start()
    {
    }

    public void InitializePoolObject(List<GameObject> _List, GameObject _CreationObject)
    {
        for (int i = 0; i < PooledAmount; i++)
        {
            GameObject obj = (GameObject)Instantiate(_CreationObject);
            obj.SetActive(false);
            _List.Add(obj);
        }
    }

    private GameObject Get_Magnet()
    {
        return GetMagnet(Magnet_PooledObjects, Pooled_MagnetObject);
    }

    /// <summary>
    /// Takes a free or new magnet, places it and activates it. With CanGrowUp false and every
    /// magnet active, there is none: the request is dropped and null returned.
    /// </summary>
    public GameObject CreateMagnet(Vector3 _Coordinate)
    {
        GameObject _GameObject = null;
        _GameObject = Get_Magnet();

        if (_GameObject == null)
        {
            return null;
        }

        _GameObject.transform.position = _Coordinate;
        _GameObject.SetActive(true);

        return _GameObject;
    }

    private GameObject GetMagnet(List<GameObject> _List, GameObject _CreationObject)
    {
        for (int i = 0; i < _List.Count; i++)
        {
            if (!_List[i].activeInHierarchy)
            {
                return _List[i];
            }
        }

        if (CanGrowUp)
        {
            // New copies start inactive, like the initial ones; CreateMagnet activates them.
            GameObject obj = (GameObject)Instantiate(_CreationObject);
            obj.SetActive(false);
            _List.Add(obj);
            return obj;
        }
        else
        {
            return null;
        }
    }
}
