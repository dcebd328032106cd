/*
 * Calls GameGraph.SingleInstance.NeckFliped when this collider hits layer 8 and no relive has
 * started.
 */
using UnityEngine;

public class NeckFlipedDetector : cPlayerConnector {

    private void OnCollisionEnter2D(Collision2D _Collision2D)
    {
        if (_Collision2D.gameObject.layer == 8 && !GameGraph.PlayerController.ReLiveStarted)
        {
            GameGraph.SingleInstance.NeckFliped();
        }
    }

}
