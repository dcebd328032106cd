/*
 * Pickup sound that rises in pitch on quick repeats: each Play restarts the clip and adds 0.05 to
 * pitch. Update returns pitch to 1 once more than a second passes without a pickup.
 */
using UnityEngine;

public class GoldPickedUpSoundController : MonoBehaviour {

	public static GoldPickedUpSoundController Instance;
	public AudioSource mAudioSource;
	public float LastPickedTime = 0.0f;

	// Use this for initialization
	void Awake()
	{
		Instance = this;
		LastPickedTime = Time.time;
	}

	void Start () 
	{
		mAudioSource = GetComponent <AudioSource>();
	}

	public void Play()
	{
		if(GameGraph.Setting.SoundEnabled)
		{
			LastPickedTime = Time.time;
			mAudioSource.Stop();
			mAudioSource.Play();
			// Example: three pickups within a second leave pitch at 1.15.
			mAudioSource.pitch += 0.05f;
		}
	}

	void Update () 
	{
		if(LastPickedTime + 1f < Time.time)
		{
			mAudioSource.pitch = 1;
		}
	}
}
