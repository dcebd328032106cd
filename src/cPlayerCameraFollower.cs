/*
 * Drives the main orthographic camera after the player. While the player is alive, Update zooms
 * out with speed, and FixedUpdate leads the camera ahead when the car moves right, chases the
 * follower's position and keeps the player within a third of the view width horizontally. Once
 * GameGraph.IsDead is set, the camera eases onto the follower and zooms out to size 120.
 */
using UnityEngine;

public class cPlayerCameraFollower : cPlayerConnector
{
    public Vector3 CameraOffset;

    /// <summary>
    /// The orthographic size at start; the speed-based zoom always adds to this, never to the
    /// current size.
    /// </summary>
    float OrgCameraSize;

    public void Start()
    {
        // This Start hides the base one rather than overriding it, and Unity calls the derived
        // Start, so this explicit call is what sets Player.
        base.Start();

        OrgCameraSize = Camera.main.orthographicSize;
        // Places the camera 100 units behind the follower on z; the chase in FixedUpdate keeps
        // that z offset because its direction vector has no z part.
        Vector3 _pos = new Vector3(transform.position.x, transform.position.y, transform.position.z - 100f);
        Camera.main.transform.position = _pos;
    }

    void Update()
    {

        if (!GameGraph.IsDead)
        {
            // The zoom target grows by a quarter of the speed, so at speed 40 it is OrgCameraSize
            // + 10; each frame moves 2.5 % of the remaining gap toward it.
            float PlusCameraSize = Player.BodyRigidbody2D.velocity.magnitude / 4;
            Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, OrgCameraSize + PlusCameraSize, 0.025f);
        }
    }

    void FixedUpdate()
    {
		if (!GameGraph.IsDead) {
		
			float View = Camera.main.orthographicSize * 2;
			// The visible height in world units is twice the orthographic size, and multiplying by
			// the aspect ratio gives the width. With size 20 at 1920×1080 that is a height of 40,
			// a width of about 71.1 and a MinXView of about 23.7.
			float VX_View = View*Screen.width/Screen.height;
			
			float MinXView = VX_View/3;


			float LerpValue = 0.015f;
			
			// Moving right faster than 10 eases the offset toward MinXView ahead of the player;
			// otherwise it eases back to 0. Either way the offset is 15 units down, and each
			// physics step moves 1.5 % of the way.
			if(Player.BodyRigidbody2D.velocity.x > 10.0f)
			{
				CameraOffset = Vector3.Lerp(CameraOffset, new Vector3(MinXView, -10f-5f, 0f), LerpValue);
				
			}
			else
			{
				CameraOffset = Vector3.Lerp(CameraOffset, new Vector3(0, -10f-5f, 0f), LerpValue);
			}
			
			
			
			Vector3 pos = Camera.main.transform.position;
			pos.z = transform.position.z;
			
			Vector3 DirVel = (transform.position - pos);
			float MagVel = DirVel.magnitude * 40;
			
			// Time.deltaTime inside FixedUpdate is the fixed step. At 0.02 s this predicts a point
			// 40 × 0.02 = 0.8 of the way from the camera to the follower.
			Vector3 PredictedPlayerPosition = Camera.main.transform.position + (DirVel.normalized * MagVel * Time.deltaTime);

			Vector3 SmoothedCameraPos = Vector3.Lerp(Camera.main.transform.position, PredictedPlayerPosition + CameraOffset, 0.25f);
			// If the smoothed camera would drift more than MinXView horizontally from the player,
			// x is pinned at exactly MinXView from the player, while y and z keep their smoothed
			// values.
			if(Mathf.Abs(SmoothedCameraPos.x-Player.transform.position.x) > MinXView)
			{


				if(Player.transform.position.x > SmoothedCameraPos.x)
				{
					Camera.main.transform.position = new Vector3(Player.transform.position.x-MinXView, SmoothedCameraPos.y, SmoothedCameraPos.z);	
				}
				else
				{
					Camera.main.transform.position = new Vector3(Player.transform.position.x+MinXView, SmoothedCameraPos.y, SmoothedCameraPos.z);		

				}
			}
			else
			{
				Camera.main.transform.position = SmoothedCameraPos;	
			}
		}
		else
		{
			// After death, x and y close 10 % of the gap to the follower every step, and z stays
			// unchanged.
			float TmpLerpX = Mathf.Lerp(Camera.main.transform.position.x, transform.position.x, 0.1f);
			float TmpLerpY = Mathf.Lerp(Camera.main.transform.position.y, transform.position.y, 0.1f);

			Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, 120, 0.1f);

			Camera.main.transform.position= new  Vector3(TmpLerpX, TmpLerpY, Camera.main.transform.position.z);
		}
    }

    public void CalculateOrthographicSize()
    {
    }
}
