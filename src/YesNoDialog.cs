/*
 * Closes the topmost dialog: Yes and No both play the click and destroy the last child of the
 * first Canvas found. Neither takes any other action.
 */
using UnityEngine;

public class YesNoDialog : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () 
	{
		
	}

	public void Yes()
	{
		ButtonClickSoundController.Instance.Play();

		GameObject mainObject = GameObject.FindObjectOfType<Canvas>().gameObject;
		Transform mainTransform = mainObject.transform;
		Destroy(mainTransform.GetChild(mainTransform.childCount - 1).gameObject);
	}

	public void No()
	{
		ButtonClickSoundController.Instance.Play();

		GameObject mainObject = GameObject.FindObjectOfType<Canvas>().gameObject;
		Transform mainTransform = mainObject.transform;
		Destroy(mainTransform.GetChild(mainTransform.childCount - 1).gameObject);
	}
}
