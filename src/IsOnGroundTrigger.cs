/*
 * Sets the player's IsBodyOnGround flag from trigger overlaps with any of the four ground tags,
 * with no smoke distinction. Enter and stay mark the body grounded and stamp the time, exit clears
 * it, and FixedUpdate clears it after 0.1 seconds without a report.
 */
using UnityEngine;

public class IsOnGroundTrigger : MonoBehaviour
{
    private cBasePlayer Player;
    private float LastDetectTime;

    public void Awake()
    {
        // The cBasePlayer must be on the same GameObject, or Player stays null and every callback
        // below fails.
        Player = GetComponent<cBasePlayer>();
        LastDetectTime = Time.time;

    }


    public void OnTriggerExit2D(Collider2D collision)
    {
        Player.IsBodyOnGround = false;
    }

    private void OnTriggerEnter2D(Collider2D _Collision2D)
    {
        if (_Collision2D.gameObject.tag.Equals("Ground_NoSmoke") || _Collision2D.gameObject.tag.Equals("CustomGround_NoSmoke") || _Collision2D.gameObject.tag.Equals("Ground_HasSmoke") || _Collision2D.gameObject.tag.Equals("CustomGround_HasSmoke"))
        {
            LastDetectTime = Time.time;
            Player.IsBodyOnGround = true;
        }

    }

    private void OnTriggerStay2D(Collider2D _Collision2D)
    {
        if (_Collision2D.gameObject.tag.Equals("Ground_NoSmoke") || _Collision2D.gameObject.tag.Equals("CustomGround_NoSmoke") || _Collision2D.gameObject.tag.Equals("Ground_HasSmoke") || _Collision2D.gameObject.tag.Equals("CustomGround_HasSmoke"))
        {
            LastDetectTime = Time.time;
            Player.IsBodyOnGround = true;
        }
    }

    private void FixedUpdate()
    {
        // Example: with the last report at 3.00 s, the flag is cleared on the first physics step
        // after 3.10 s.
        if (LastDetectTime + 0.1f < Time.time && Player.IsBodyOnGround)
        {
            Player.IsBodyOnGround = false;
        }

    }

}
