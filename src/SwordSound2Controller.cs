using UnityEngine;

public class SwordSound2Controller : MonoBehaviour {

	public static SwordSound2Controller Instance;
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
		// Kept across scene loads, so Instance stays valid after a level change.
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
		// Stopping first makes Play start the clip from its beginning.
		mAudioSource.Stop();
		Play();
	}
}
