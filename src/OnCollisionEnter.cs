/*
 * Start caches the first child's GameObject in a private field.
 */
using UnityEngine;

public class OnCollisionEnter : MonoBehaviour
{
    GameObject ParticalSystem;
    // Use this for initialization
    void Start()
    {
        ParticalSystem = transform.GetChild(0).gameObject;
    }
}
