using UnityEngine;

/// <summary>
/// Music of a run. It fades out while fire mode plays GhostDriverMusicController's music and fades
/// back in after, as its twin does the other way round.
/// </summary>
public class GameMusicController : MonoBehaviour {

	public static GameMusicController Instance;
	public AudioSource mAudioSource;

	/// <summary>
	/// The source is taken here, so a run's Start can restart the music whatever order the Start
	/// calls run in.
	/// </summary>
	void Awake()
	{
		Instance = this;
		mAudioSource = GetComponent <AudioSource>();
		DontDestroyOnLoad(transform.gameObject);
	}

	public void Pause()
	{
		mAudioSource.Pause();
	}

	/// <summary>
	/// Starts the music from its beginning at full volume, dropping any fade under way.
	/// </summary>
	public void RestartMusic()
	{
		VolumeAction = false;
		mAudioSource.Stop();

		if(GameGraph.Setting.MusicEnabled)
		{
			mAudioSource.volume = 1;
			mAudioSource.Play();
		}
	}

	bool VolumeAction = false;
	/// <summary>
	/// 2 fades the volume down and then stops the source; 1 fades it up to full.
	/// </summary>
	int Direction = 0;

	/// <summary>
	/// Only starts the fade; Update lowers the volume by 0.01 a frame.
	/// </summary>
	public void Stop_VolumeDown()
	{
		VolumeAction = true;
		Direction = 2;
	}

	/// <summary>
	/// Fades in from silence. The music plays only when music is enabled.
	/// </summary>
	public void Play_VolumeUp()
	{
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

				if(mAudioSource.volume > 0.95)
				{
					mAudioSource.volume = 1;
					VolumeAction = false;
				}
			}
		}
	}
}
