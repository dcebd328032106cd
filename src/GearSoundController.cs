using UnityEngine;

/// <summary>
/// Click of a gear change in manual mode.
/// </summary>
public class GearSoundController : MonoBehaviour {

	public static GearSoundController Instance;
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
