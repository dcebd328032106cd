/*
 * Effect sound whose Play stops and restarts the clip, so rapid calls replay it from the
 * beginning; each Awake replaces Instance.
 */
using UnityEngine;

public class NeckFlipedSoundController : MonoBehaviour {

	public static NeckFlipedSoundController Instance;
	public AudioSource mAudioSource;
	public float LastPickedTime = 0.0f;
	
	// Use this for initialization
	void Awake()
	{
		Instance = this;
	}
	
	void Start () 
	{
		mAudioSource = GetComponent <AudioSource>();
	}
	
	public void Play()
	{
		if(GameGraph.Setting.SoundEnabled)
		{
			mAudioSource.Stop();
			mAudioSource.Play();
		}
	}
}
