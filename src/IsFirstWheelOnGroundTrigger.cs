/*
 * Tracks whether the player's first wheel touches ground, and whether that ground makes smoke,
 * from collision callbacks on tagged objects. Enter and stay callbacks set both flags on Player
 * from the tag and stamp LastDetectTime, and exit clears them. FixedUpdate is a fallback that
 * clears the flags once no ground contact has been reported for more than 0.1 seconds.
 */
using UnityEngine;

public class IsFirstWheelOnGroundTrigger : cPlayerConnector
{
    /// <summary>
    /// Time of the last matching ground contact; Start seeds it so the timeout counts from startup.
    /// </summary>
    private float LastDetectTime;

    public void Start()
    {
        base.Start();
        LastDetectTime = Time.time;
    }

    public void OnCollisionExit2D(Collision2D collision)
    {
        // Clears on leaving any collider, whatever its tag; if another ground contact remains, its
        // stay callback sets the flags again.
        Player.IsFirstWheelOnGround = false;
        Player.IsFirstWheelHasSmoke = false;
    }

    private void OnCollisionEnter2D(Collision2D _Collision2D)
    {
        if (_Collision2D.gameObject.tag.Equals("Ground_NoSmoke") || _Collision2D.gameObject.tag.Equals("CustomGround_NoSmoke"))
        {
            LastDetectTime = Time.time;
            Player.IsFirstWheelOnGround = true;
            Player.IsFirstWheelHasSmoke = false; 

        }
        else if (_Collision2D.gameObject.tag.Equals("Ground_HasSmoke") || _Collision2D.gameObject.tag.Equals("CustomGround_HasSmoke"))
        {
            LastDetectTime = Time.time;
            Player.IsFirstWheelOnGround = true;
            Player.IsFirstWheelHasSmoke = true;   
        }
    }

    private void OnCollisionStay2D(Collision2D _Collision2D)
    {
        if (_Collision2D.gameObject.tag.Equals("Ground_NoSmoke") || _Collision2D.gameObject.tag.Equals("CustomGround_NoSmoke"))
        {
            LastDetectTime = Time.time;
            Player.IsFirstWheelOnGround = true;
            Player.IsFirstWheelHasSmoke = false;
        }
        else if (_Collision2D.gameObject.tag.Equals("Ground_HasSmoke") || _Collision2D.gameObject.tag.Equals("CustomGround_HasSmoke"))
        {
            LastDetectTime = Time.time;
            Player.IsFirstWheelOnGround = true;
            Player.IsFirstWheelHasSmoke = true;
        }
    }

    private void FixedUpdate()
    {
        if(LastDetectTime + 0.1f < Time.time && Player.IsFirstWheelOnGround)
        {
            Player.IsFirstWheelOnGround = false;
            Player.IsFirstWheelHasSmoke = false;
        }
    }

}
