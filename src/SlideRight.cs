/*
 * After death, eases this UI element right from where it started. Each frame covers deltaTime
 * times 4 of the remaining gap, about 6.7 percent at 60 fps.
 */
using UnityEngine;

public class SlideRight : MonoBehaviour {

	private RectTransform mRectTransform;

	private Vector3 CurrentPos;
	private Vector3 TargetPos;
	public bool UseWidth = true;
	public long Width = 300;

	// Use this for initialization
	void Start () {
		mRectTransform = GetComponent<RectTransform>();
		CurrentPos = mRectTransform.position;
		if(UseWidth)
		{
			TargetPos = new Vector3(CurrentPos.x + mRectTransform.sizeDelta.x * 2F,CurrentPos.y,CurrentPos.z);
		}
		else
		{
			// With UseWidth off, the fixed Width is used instead; for example, 300 moves the
			// element 600 units right.
			TargetPos = new Vector3(CurrentPos.x + (Width * 2L),CurrentPos.y,CurrentPos.z);
		}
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
