using UnityEngine;

/// <summary>
/// Music of the menus. Lives across scenes; GameGraph pauses it for a run and restarts it after.
/// </summary>
public class EnteranceMusicController : MonoBehaviour {

	public static EnteranceMusicController Instance;
	public AudioSource mAudioSource;

	/// <summary>
	/// The source is taken here, not in Start, because GameGraph.StartUp calls Play from the
	/// splash screen's Start, which may run before this object's Start.
	/// </summary>
	void Awake()
	{
		Instance = this;
		mAudioSource = GetComponent <AudioSource>();
		DontDestroyOnLoad(transform.gameObject);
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

	/// <summary>
	/// Stopping first makes Play start the music from its beginning.
	/// </summary>
	public void RestartMusic()
	{
		mAudioSource.Stop();
		Play();
	}
}
