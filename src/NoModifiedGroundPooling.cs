using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of prefab instances keyed by their Resources name. It starts empty and grows on demand.
/// </summary>
public class NoModifiedGroundPooling : MonoBehaviour
{
    public static NoModifiedGroundPooling Manager;

    private List<cNameObject> NoModifiedObjects;

    void Awake()
    {
        NoModifiedObjects = new List<cNameObject>();

        Manager = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Belirtilen ismi Pool'da arar. Eğer pool'da yoksa, pool'a eklenir.
    /// </summary>
    /// <param name="_PrefabsName">Prefabs Dizinindeki ilgili objenin ismi</param>
    /// <returns>Aktif edilmemiş pooldaki bir GameObject</returns>
    public GameObject CreateDisabledGround(String _PrefabsName)
    {
        GameObject Temp_FreeMesh = GetGround(NoModifiedObjects, _PrefabsName).PrefabObject;

        return Temp_FreeMesh;
    }

    /// <summary>
    /// A match needs the same name and an inactive object. If every instance of that name is
    /// active, a new one is loaded and added, so one name can hold several entries.
    /// </summary>
    private cNameObject GetGround(List<cNameObject> _List, string _PrefabsName)
    {

        for (int i = 0; i < _List.Count; i++)
        {
            if (!_List[i].PrefabObject.activeInHierarchy)
            {
                if (_List[i].PrefabsName.Equals(_PrefabsName))
                {
                    return _List[i];
                }
            }
        }

        cNameObject NewObject = new cNameObject(_PrefabsName);
        _List.Add(NewObject);

        return NewObject;
    }
}
