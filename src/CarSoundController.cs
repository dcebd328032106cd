using UnityEngine;

/// <summary>
/// Engine sound of the car in a run. The car sets its clip and MaxPitch at start and Gas every
/// needle update; the pitch follows Gas.
/// </summary>
public class CarSoundController : MonoBehaviour {

	public static CarSoundController Instance;
	public AudioSource mAudioSource;

	/// <summary>
	/// Pitch at full gas; set by the car from MaxEngineSoundPitch.
	/// </summary>
	public float MaxPitch = 1f;

	/// <summary>
	/// Engine load from 0 (idle) to MaxGas, taken from the rpm needle.
	/// </summary>
	public float Gas = 0f;

	const float MaxGas = 200f;

	/// <summary>
	/// The source is taken here, because GameGraph and the car call Play from their own Start.
	/// </summary>
	void Awake()
	{
		Instance = this;
		mAudioSource = GetComponent <AudioSource>();
	}

	public void Play()
	{
		if(GameGraph.Setting.SoundEnabled)
		{
			mAudioSource.Play();
		}
	}

	public void Stop()
	{
		mAudioSource.Stop();
	}

	public void SetSoundSource(AudioClip _Clip)
	{
		mAudioSource.clip = _Clip;
	}

	/// <summary>
	/// The pitch runs from 1 at idle to MaxPitch at full gas. For example, with MaxPitch 2.5, a Gas
	/// of 100 gives 1.75.
	/// </summary>
	void Update () 
	{
		mAudioSource.pitch = Mathf.Lerp(1f, MaxPitch, Gas / MaxGas);
	}
}
