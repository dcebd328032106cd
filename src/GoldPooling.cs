using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One pool per coin value, each grown on demand when CanGrowUp is set. The starting amounts are
/// only initial sizes.
/// </summary>
public class GoldPooling : MonoBehaviour {

    //gameobject that will pool
    public GameObject PooledGold_5;
    public GameObject PooledGold_25;
    public GameObject PooledGold_100;
    public GameObject PooledGold_500;
    //possible amount of gameobject
    public int Gold5_PooledAmount = 14;
    public int Gold25_PooledAmount = 7;
    public int Gold100_PooledAmount = 18;
    public int Gold500_PooledAmount = 20;
    //if you want to allow the creation of new objects if the limit is passed
    public bool CanGrowUp = true;

    public List<GameObject> Gold_5_PooledObjects;
    public List<GameObject> Gold_25_PooledObjects;
    public List<GameObject> Gold_100_PooledObjects;
    public List<GameObject> Gold_500_PooledObjects;

    public static GoldPooling Manager;

    void Awake()
    {
        Gold_5_PooledObjects = new List<GameObject>();
        Gold_25_PooledObjects = new List<GameObject>();
        Gold_100_PooledObjects = new List<GameObject>();
        Gold_500_PooledObjects = new List<GameObject>();
        InitializePoolObject(Gold_5_PooledObjects, PooledGold_5, Gold5_PooledAmount);
        InitializePoolObject(Gold_25_PooledObjects, PooledGold_25, Gold25_PooledAmount);
        InitializePoolObject(Gold_100_PooledObjects, PooledGold_100, Gold100_PooledAmount);
        InitializePoolObject(Gold_500_PooledObjects, PooledGold_500, Gold500_PooledAmount);
        Manager = this;
    }
	// Use this for initialization
	void Start () {
	
	}


    //function that creates new game objects from the target object specified
    public void InitializePoolObject( List<GameObject> _List, GameObject _CreationObject, int _PoolCount )
    {
        for (int i = 0; i < _PoolCount; i++)
        {
            GameObject obj = (GameObject)Instantiate(_CreationObject);
            //make new game objects unactive
            obj.SetActive(false);
            //the new object will be added to the liste of the relevant game object
            _List.Add(obj);
        }
    }


    private GameObject Get_5_Gold()
    {
        return GetGold(Gold_5_PooledObjects, PooledGold_5);
    }

    private GameObject Get_25_Gold()
    {
        return GetGold(Gold_25_PooledObjects, PooledGold_25);
    }

    private GameObject Get_100_Gold()
    {
        return GetGold(Gold_100_PooledObjects, PooledGold_100);
    }

    private GameObject Get_500_Gold()
    {
        return GetGold(Gold_500_PooledObjects, PooledGold_500);
    }


    //function to be used to create a game object from the desired location
    public GameObject CreateGold(cGoldType _GoldType, Vector3 _Coordinate)
    {
        //because of now it returns desired target with activity
        GameObject wantObj = null;

        // Any currency other than 500, 100 or 25 falls back to the 5-coin pool.
        if ( _GoldType.GoldCurrency == 500 )
        {
            wantObj = Get_500_Gold ();
        }
        else if ( _GoldType.GoldCurrency == 100 )
        {
            wantObj = Get_100_Gold ();
        }
        else if ( _GoldType.GoldCurrency == 25 )
        {
            wantObj = Get_25_Gold ();
        }
        else
        {
            wantObj = Get_5_Gold ();
        }

        // Null means the pool is exhausted and growing is turned off; callers here ignore the
        // result.
        if (wantObj == null)
        {
            return null;
        }

        wantObj.transform.position = _Coordinate;

        wantObj.SetActive(true);
        return wantObj;
    }


    /// <summary>
    /// First inactive object wins. An object counts as free as soon as it, or one of its parents,
    /// is inactive.
    /// </summary>
    private GameObject GetGold( List<GameObject> _List, GameObject _CreationObject)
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

            GameObject obj = (GameObject)Instantiate(_CreationObject);
            obj.SetActive(false);
            _List.Add(obj);

            return obj;

        }

        return null;
    }
}
