/*
 * Gives derived components a Player reference, found in the scene when Start runs; it stays null
 * if there is no cBasePlayer.
 */
using UnityEngine;

public class cPlayerConnector : MonoBehaviour
{
    public cBasePlayer Player;

    public void Start()
    {
        Player = FindObjectOfType<cBasePlayer>();
    }
}
