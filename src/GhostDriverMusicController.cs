/*
 * Music player that keeps one copy across scene loads. Play and RestartMusic start at full volume
 * when music is enabled. Stop_VolumeDown and Play_VolumeUp only choose a fade, which Update
 * carries out at 0.01 volume per frame.
 */
using UnityEngine;

public class GhostDriverMusicController : MonoBehaviour {

	public static GhostDriverMusicController Instance;
	public AudioSource mAudioSource;

	// Use this for initialization
	void Awake()
	{
		// A second copy, made when the scene that holds this one is loaded again, leaves the kept
		// copy in charge.
		if(Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(transform.gameObject);
	}

	void Start () 
	{
		mAudioSource = GetComponent <AudioSource>();
		mAudioSource.Pause();
	}

	public void Play()
	{
		if(GameGraph.Setting.MusicEnabled)
		{
			mAudioSource.volume = 1;
			mAudioSource.Play();
		}
	}

	public void Pause()
	{
		mAudioSource.Pause();
	}
	
	public void RestartMusic()
	{
		mAudioSource.Stop();
		Play();
	}

	bool VolumeAction = false;
	/// <summary>
	/// 1 fades in, 2 fades out, 0 means no fade has been requested yet.
	/// </summary>
	int Direction = 0;

	public void Stop_VolumeDown()
	{
		VolumeAction = true;
		Direction = 2;
	}

	public void Play_VolumeUp()
	{
		// Starting from silence gives the fade-in its full ramp.
		mAudioSource.volume = 0;
		VolumeAction = true;
		Direction = 1;

		if(GameGraph.Setting.MusicEnabled)
		{
			mAudioSource.Play();
		}
	}

	void Update () 
	{
		if(VolumeAction)
		{
			if(Direction == 2)
			{
				// From full volume it takes 96 frames to fall below 0.05, when the source stops.
				mAudioSource.volume -= 0.01f;

				if(mAudioSource.volume < 0.05)
				{
					mAudioSource.Stop();
					VolumeAction = false;
				}
			}
			else if(Direction == 1)
			{
				mAudioSource.volume += 0.01f;

				// After 96 steps from zero the volume reaches 0.96 and snaps to 1.
				if(mAudioSource.volume > 0.95)
				{
					mAudioSource.volume = 1;
					VolumeAction = false;
				}
			}
		}
	}
}
