/*
 * Gets its Player reference from cPlayerConnector.Start and adds no behaviour of its own.
 */
using UnityEngine;

public class cPlayerControllerForPC : cPlayerConnector
{
    void FixedUpdate()
    {
    }
}
