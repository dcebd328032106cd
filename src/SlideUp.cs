/*
 * After death, eases this UI element up by twice its height from where it started. Each frame
 * covers deltaTime times 4 of the remaining gap, about 6.7 percent at 60 fps. Only the y of
 * TargetPos is used.
 */
using UnityEngine;

public class SlideUp : MonoBehaviour {

	private RectTransform mRectTransform;
	
	private Vector3 CurrentPos;
	private Vector3 TargetPos;
	
	// Use this for initialization
	void Start () {
		mRectTransform = GetComponent<RectTransform>();
		CurrentPos = mRectTransform.position;
		TargetPos = new Vector3(mRectTransform.sizeDelta.x,CurrentPos.y + mRectTransform.sizeDelta.y * 2f,CurrentPos.z);
	}
	
	// Update is called once per frame
	void Update () {
		if(GameGraph.IsDead)
		{
			float newY = Mathf.Lerp(mRectTransform.position.y,TargetPos.y,Time.deltaTime * 4F);
			mRectTransform.position = new Vector3(mRectTransform.position.x,newY,mRectTransform.position.z);
		}
	}
}
