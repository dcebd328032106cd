using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of fuel pickups. An inactive object counts as free, and a pickup is returned to the pool by
/// deactivating it.
/// </summary>
public class FuelPooling : MonoBehaviour {

    //gameobject that will pool
    public GameObject Pooled_FuelObject;
    //possible amount of gameobject
    public int PooledAmount = 5;
    //if you want to allow the creation of new objects if the limit is passed
    public bool CanGrowUp = true;

    public List<GameObject> Fuel_PooledObjects;

    public static FuelPooling Manager;

    /// <summary>
    /// Manager is set only after the pool is filled, so other scripts need to use it from Start
    /// onwards, not in their own Awake.
    /// </summary>
    void Awake()
    {
        Fuel_PooledObjects = new List<GameObject>();
        InitializePoolObject(Fuel_PooledObjects, Pooled_FuelObject);
        Manager = this;
    }
	// Use this for initialization
	void Start () {
	
	}


    //function that creates new game objects from the target object specified
    public void InitializePoolObject( List<GameObject> _List, GameObject _CreationObject )
    {
        for (int i = 0; i < PooledAmount; i++)
        {
            GameObject obj = (GameObject)Instantiate(_CreationObject);
            //make new game objects unactive
            obj.SetActive(false);
            //the new object will be added to the liste of the relevant game object
            _List.Add(obj);
        }
    }


    private GameObject Get_Fuel()
    {
        return GetFuel(Fuel_PooledObjects, Pooled_FuelObject);
    }


    //function to be used to create a game object from the desired location
    public GameObject CreateFuel(Vector3 _Coordinate)
    {
        //because of now it returns desired target with activity
        GameObject wantObj = null;

        wantObj = Get_Fuel();

        // Returns null only when every object is active and CanGrowUp is false. In that case the
        // request is dropped quietly.
        if (wantObj == null)
        {
            return null;
        }

        wantObj.transform.position = _Coordinate;

        wantObj.SetActive(true);
        return wantObj;
    }


    private GameObject GetFuel( List<GameObject> _List, GameObject _CreationObject)
    {
        //looking among the objects in the list to see if any is not active
        for (int i = 0; i < _List.Count; i++)
        {

            if (_List[i].activeInHierarchy == false)
            {
                return _List[i];

            }

        }

        //if you have chosen to be able to grow the list, if the limit is exceeded a new object will be created and added to the liste
        if (CanGrowUp == true)
        {

            // A grown object stays in the pool permanently, so the pool never shrinks.
            GameObject obj = (GameObject)Instantiate(_CreationObject);
            obj.SetActive(false);
            _List.Add(obj);

            return obj;

        }

        return null;
    }

    /// <summary>
    /// Returns the active fuel closest ahead of the player in +x, or null if there is none.
    /// GameGraph.Player must be set.
    /// </summary>
    public GameObject GetNearestFuel()
    {
        GameObject NearestFuel = null;
        for ( int i = 0; i < this.Fuel_PooledObjects.Count; i++ )
        {
            if ( this.Fuel_PooledObjects[i].activeInHierarchy == true )
            {
                if ( this.Fuel_PooledObjects[i].transform.position.x > GameGraph.Player.transform.position.x )
                {
                    if ( NearestFuel == null )
                    {
                        NearestFuel = this.Fuel_PooledObjects[i];
                    }
                    else
                    {
                        if ( this.Fuel_PooledObjects[i].transform.position.x < NearestFuel.transform.position.x )
                        {
                            NearestFuel = this.Fuel_PooledObjects[i];
                        }
                    }
                }
            }
        }

        return NearestFuel;
    }
}
