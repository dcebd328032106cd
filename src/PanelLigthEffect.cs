using UnityEngine;

public class PanelLigthEffect : MonoBehaviour {

	private CanvasRenderer mCanvasRenderer;

	// Use this for initialization
	void Start () 
	{
		mCanvasRenderer = GetComponent <CanvasRenderer>();
		mCanvasRenderer.SetAlpha(0);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Each frame covers 10% of the remaining distance toward 0.8 alpha. Starting from 0, alpha
		// is about 0.15 after two frames, and it never exceeds 0.8.
		mCanvasRenderer.SetAlpha(Mathf.Lerp(mCanvasRenderer.GetAlpha(), 0.8f, 0.1f));
	}
}
