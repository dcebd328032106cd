/*
 * Loads a prefab from Resources by name, keeps an inactive instance of it, and stores the name
 * that NoModifiedGroundPooling matches entries by.
 */
using UnityEngine;

public struct cNameObject
{
    public string PrefabsName;
    public GameObject PrefabObject;

    public cNameObject(string _PrefabsName)
    {
        PrefabsName = _PrefabsName;

        GameObject Prefab = Resources.Load(_PrefabsName, typeof(GameObject)) as GameObject;
        PrefabObject = (GameObject)MonoBehaviour.Instantiate(Prefab);
        PrefabObject.SetActive(false);
    }
}
