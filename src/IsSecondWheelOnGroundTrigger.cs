/*
 * Tracks whether the player's second wheel rests on ground, and whether that ground is tagged to
 * make smoke, using collision callbacks. NoSmoke tags set the on-ground flag with smoke off,
 * HasSmoke tags set both on, and any other tag changes nothing. Exit clears both flags, and
 * FixedUpdate also clears them if no matching contact has been seen for over 0.1 seconds.
 */
using UnityEngine;

public class IsSecondWheelOnGroundTrigger : cPlayerConnector
{
    private float LastDetectTime;

    public void Start()
    {
        base.Start();
        LastDetectTime = Time.time;
    }

    public void OnCollisionExit2D(Collision2D collision)
    {
        // Fires for any collider leaving, so it can briefly clear the flags while another ground
        // contact remains until that contact's stay callback runs.
        Player.IsSecondWheelOnGround = false;
        Player.IsSecondWheelHasSmoke = false;
    }

    private void OnCollisionEnter2D(Collision2D _Collision2D)
    {
        if (_Collision2D.gameObject.tag.Equals("Ground_NoSmoke") || _Collision2D.gameObject.tag.Equals("CustomGround_NoSmoke"))
        {
            LastDetectTime = Time.time;
            Player.IsSecondWheelOnGround = true;
            Player.IsSecondWheelHasSmoke = false;
        }
        else if (_Collision2D.gameObject.tag.Equals("Ground_HasSmoke") || _Collision2D.gameObject.tag.Equals("CustomGround_HasSmoke"))
        {
            LastDetectTime = Time.time;
            Player.IsSecondWheelOnGround = true;
            Player.IsSecondWheelHasSmoke = true;
        }
    }

    private void OnCollisionStay2D(Collision2D _Collision2D)
    {
        if (_Collision2D.gameObject.tag.Equals("Ground_NoSmoke") || _Collision2D.gameObject.tag.Equals("CustomGround_NoSmoke"))
        {
            LastDetectTime = Time.time;
            Player.IsSecondWheelOnGround = true;
            Player.IsSecondWheelHasSmoke = false;
        }
        else if (_Collision2D.gameObject.tag.Equals("Ground_HasSmoke") || _Collision2D.gameObject.tag.Equals("CustomGround_HasSmoke"))
        {
            LastDetectTime = Time.time;
            Player.IsSecondWheelOnGround = true;
            Player.IsSecondWheelHasSmoke = true;
        }
    }

    private void FixedUpdate()
    {
        // Timeout fallback: with the last contact at 2.00 s, the check first passes once Time.time
        // exceeds 2.10 s; the IsSecondWheelOnGround test skips rewriting flags that are already
        // false.
        if (LastDetectTime + 0.1f < Time.time && Player.IsSecondWheelOnGround)
        {
            Player.IsSecondWheelOnGround = false;
            Player.IsSecondWheelHasSmoke = false;
        }
    }

}
