using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes GameGraph.FPS into this Text on every frame.
/// </summary>
public class FPSScript : MonoBehaviour {
	
	private Text mText;

	// Use this for initialization
	void Start () {
		mText = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		mText.text = GameGraph.FPS.ToString();
	}
}
