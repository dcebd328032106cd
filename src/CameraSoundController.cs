using UnityEngine;

/// <summary>
/// Shutter of the end-of-run photo.
/// </summary>
public class CameraSoundController : MonoBehaviour {

	public static CameraSoundController Instance;
	public AudioSource mAudioSource;

	/// <summary>
	/// The source is taken here, so a Play from another script's Start finds it.
	/// </summary>
	void Awake()
	{
		Instance = this;
		mAudioSource = GetComponent <AudioSource>();
	}

	/// <summary>
	/// Stopping first restarts the clip from the beginning, so repeated triggers do not stack.
	/// </summary>
	public void Play()
	{
		if(GameGraph.Setting.SoundEnabled)
		{
			mAudioSource.Stop();
			mAudioSource.Play();
		}
	}
}
