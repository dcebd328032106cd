/*
 * After death, eases this UI element left by twice its width from where it started. Each frame
 * covers deltaTime times 4 of the remaining gap, about 6.7 percent at 60 fps, so it closes in
 * without quite arriving.
 */
using UnityEngine;

public class SlideLeft : MonoBehaviour {

	private RectTransform mRectTransform;

	private Vector3 CurrentPos;
	private Vector3 TargetPos;
	
	// Use this for initialization
	void Start () {
		mRectTransform = GetComponent<RectTransform>();
		CurrentPos = mRectTransform.position;
		TargetPos = new Vector3(CurrentPos.x - mRectTransform.sizeDelta.x * 2f,CurrentPos.y,CurrentPos.z);
	}
	
	// Update is called once per frame
	void Update () {
		if(GameGraph.IsDead)
		{
			float newX = Mathf.Lerp(mRectTransform.position.x,TargetPos.x,Time.deltaTime * 4F);
			mRectTransform.position = new Vector3(newX,mRectTransform.position.y,mRectTransform.position.z);
		}
	}
}
