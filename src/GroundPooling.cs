/*
 * Keeps a pool of ground mesh objects made from the FreeMesh prefab. Each one gets the material at
 * the path GroundFactory returns and is switched off through its cFreeMeshController. Awake fills
 * the pool before publishing the instance as Manager. CreateDisabledGround hands out the first
 * entry whose controller reports inactive, or adds a new one when none is free. It does not
 * activate the entry, so unless the caller does, the next call returns the same one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GroundPooling : MonoBehaviour
{
    public static GroundPooling Manager;

    public GameObject FreeMesh;
    /// <summary>
    /// PooledObject oyun içerisinde en az kaç adet olacağını belirtir.
    /// </summary>
    public int PooledAmount = 6; // default = 6

    /// <summary>
    /// Free state is read from each cFreeMeshController's IsActive, not from the GameObject's own
    /// active flag.
    /// </summary>
    List<cFreeMeshControllerToGameObjectMatcher> FreeMeshObjects;

    void Awake()
    {
        FreeMeshObjects = new List<cFreeMeshControllerToGameObjectMatcher>();

        InitializePoolObject(FreeMeshObjects, FreeMesh);

        Manager = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    public void InitializePoolObject(List<cFreeMeshControllerToGameObjectMatcher> _List, GameObject _CreationObject)
    {
        for (int i = 0; i < PooledAmount; i++)
        {
            GameObject obj = (GameObject)Instantiate(_CreationObject);

            String path = GameGraph.GroundFactory.GetGroundMaterial();
            Material mat = Resources.Load(path, typeof(Material)) as Material;
            obj.GetComponent<MeshRenderer>().sharedMaterial = mat;

            cFreeMeshController Controller = obj.GetComponent<cFreeMeshController>();
            Controller.MySetActive(false);

            _List.Add(new cFreeMeshControllerToGameObjectMatcher(obj, Controller));
        }
    }

    public cFreeMeshControllerToGameObjectMatcher CreateDisabledGround()
    {
        cFreeMeshControllerToGameObjectMatcher Temp_FreeMesh = GetGround(FreeMeshObjects, FreeMesh);

        return Temp_FreeMesh;
    }

    private cFreeMeshControllerToGameObjectMatcher GetGround(List<cFreeMeshControllerToGameObjectMatcher> _List, GameObject _CreationObject)
    {
        for (int i = 0; i < _List.Count; i++)
        {
            if (!_List[i].FreeMeshController.IsActive())
            {
                return _List[i];
            }
        }


        {
            // When nothing is free, this builds one more object exactly as InitializePoolObject
            // does and adds it to the list, so a request always gets an entry.
            GameObject obj = (GameObject)Instantiate(_CreationObject);

            String path = GameGraph.GroundFactory.GetGroundMaterial();
            Material mat = Resources.Load(path, typeof(Material)) as Material;
            obj.GetComponent<MeshRenderer>().sharedMaterial = mat;

            cFreeMeshController Controller = obj.GetComponent<cFreeMeshController>();
            Controller.MySetActive(false);

            cFreeMeshControllerToGameObjectMatcher mCFreeMeshControllerToGameObjectMatcher = new cFreeMeshControllerToGameObjectMatcher(obj, Controller);
            _List.Add(new cFreeMeshControllerToGameObjectMatcher(obj, Controller));

            return mCFreeMeshControllerToGameObjectMatcher;
        }
    }
}
