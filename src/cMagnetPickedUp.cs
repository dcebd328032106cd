using UnityEngine;

/// <summary>
/// The magnet lying on the track, placed by MagnetPooling. A solid part of the car takes it: the
/// car's own magnet is switched on (cBasePlayer.SetMagnetActive) and this one goes back to the
/// pool. The track's back edge (BackGroundDestroyer) takes it away unused.
/// </summary>
public class cMagnetPickedUp : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D _Collider)
    {
        if (_Collider.gameObject.tag.Equals("BackGroundDestroyer"))
        {
            gameObject.SetActive(false);
        }
        else if (!_Collider.isTrigger)
        {
            GameGraph.PlayerController.SetMagnetActive(true);
            gameObject.SetActive(false);
        }
    }
}
