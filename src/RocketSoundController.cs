/*
 * Rocket loop that follows cRocketButton.Insatance: while its InActive is true the sound fades in,
 * otherwise it fades out, 0.1 volume per frame. Start begins playback at zero volume. Update only
 * starts a fade when the rocket state changes, tracked through Direction.
 */
using UnityEngine;

public class RocketSoundController : MonoBehaviour {

	public static RocketSoundController Instance;
	public AudioSource mAudioSource;
	
	// Use this for initialization
	void Awake()
	{
		Instance = this;
	}
	
	void Start () 
	{
		mAudioSource = GetComponent <AudioSource>();

		mAudioSource.volume = 0f;
		mAudioSource.Stop();
		Play();
	}
	
	public void Play()
	{
		if(GameGraph.Setting.SoundEnabled)
		{
			mAudioSource.Play();
		}
	}
	
	public void Pause()
	{
		mAudioSource.Pause();
	}
	
	public void Restart()
	{
		mAudioSource.Stop();
		Play();
	}
	
	public void Stop()
	{
		mAudioSource.Stop();
	}

	bool VolumeAction = false;
	/// <summary>
	/// Starts at 2, matching the silent state Start sets up.
	/// </summary>
	int Direction = 2;

	void Update () 
	{
		if(cRocketButton.Insatance != null && cRocketButton.Insatance.InActive)
		{
			if(Direction == 2)
			{
				// Play restarts the clip each time the rocket turns on.
				Play();

				VolumeAction = true;
				Direction = 1;
			}
		}
		else 
		{
			if(Direction == 1)
			{
				VolumeAction = true;
				Direction = 2;
			}
		}

		if(VolumeAction)
		{
			if(Direction == 2)
			{
				// From full volume this takes about ten frames before the source stops.
				mAudioSource.volume -= 0.1f;
				
				if(mAudioSource.volume < 0.05)
				{
					mAudioSource.Stop();
					VolumeAction = false;
				}
			}
			else if(Direction == 1)
			{
				mAudioSource.volume += 0.1f;
				
				if(mAudioSource.volume > 0.95)
				{
					mAudioSource.volume = 1;
					VolumeAction = false;
				}
			}
		}
	}
	
}
