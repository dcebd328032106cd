/*
 * Purchase sound kept across scene loads. Each Awake stores its object in Instance, so the newest
 * copy wins. Play sounds only while sound is enabled.
 */
using UnityEngine;

public class PurchaseSoundController : MonoBehaviour {

	public static PurchaseSoundController Instance;
	public AudioSource mAudioSource;
	
	// Use this for initialization
	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(transform.gameObject);
	}
	
	void Start () 
	{
		mAudioSource = GetComponent <AudioSource>();
		mAudioSource.Stop();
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
	
	public void RestartMusic()
	{
		mAudioSource.Stop();
		Play();
	}
}
