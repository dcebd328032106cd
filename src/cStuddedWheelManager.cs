using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps every studded-wheel object in a shared static list and sets its scale for the open or
/// closed state. Each instance adds itself in Awake, hides itself in Start unless
/// GameGraph.IsBought_ThornyWheel is set, and clears the shared list in OnDestroy.
/// </summary>
public class cStuddedWheelManager : MonoBehaviour
{
    public static List<cStuddedWheelManager> StuddedWheelManagerList;
    public float OpenScale;
    public float CloseScale;

    void Start()
    {
		// Awake has already run, so an instance is in the list even when this hides it.
		gameObject.SetActive(GameGraph.IsBought_ThornyWheel);
    }

    void OnDestroy()
    {
        // Destroying any one instance drops the whole list, and the next Awake starts a new one.
        StuddedWheelManagerList = null;
    }

    void Awake()
    {
        if (StuddedWheelManagerList == null)
        {
            StuddedWheelManagerList = new List<cStuddedWheelManager>();
        }

        StuddedWheelManagerList.Add(this);
    }

    public void Open()
    {
        // Open and Close scale x and y by the same value and leave z at 1.
        transform.localScale = new Vector3(OpenScale, OpenScale, 1);
    }

    public void Close()
    {
        transform.localScale = new Vector3(CloseScale, CloseScale, 1);
    }
}
