using UnityEngine;

/// <summary>
/// Flash of the texts that pop up in a run (air time, flips, the result lines).
/// </summary>
public class FlashTextSoundController : MonoBehaviour {

	public static FlashTextSoundController Instance;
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
