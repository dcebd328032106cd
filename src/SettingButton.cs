/*
 * Slides the sibling SettingPanel open and closed. Until the first click, Update keeps copying the
 * panel's position into ClosedPos, so earlier layout moves are tracked. After that, each frame
 * eases the panel left by its own width when open or back when closed. It also turns this button
 * toward 180 or 0 degrees and fades HeaderText out or in.
 */
using UnityEngine;

public class SettingButton : MonoBehaviour {

	/// <summary>
	/// Stays false until the first click; while false ClosedPos follows the panel.
	/// </summary>
	bool Loaded = false;
	bool mVisible = false;
	UnityEngine.GameObject Panel;
	UnityEngine.GameObject HeaderText;
	CanvasRenderer HeaderTextCanvasRenderer;
	RectTransform PanelRectTransform;
	Vector3 ClosedPos;

	// Use this for initialization
	void Start () 
	{
		Panel = base.transform.parent.FindChild("SettingPanel").gameObject;
		PanelRectTransform = Panel.GetComponent <UnityEngine.RectTransform>();

		HeaderText = base.transform.parent.FindChild("HeaderText").gameObject;
		HeaderTextCanvasRenderer = HeaderText.GetComponent <CanvasRenderer>();
	}

	void Update () 
	{
		if(!Loaded)	
		{
			ClosedPos = PanelRectTransform.localPosition;
		}
		else
		{
			Vector3 newPos = PanelRectTransform.localPosition;
			
			if(mVisible)
			{
				// Open target is ClosedPos.x minus the panel width, e.g. closed at 500 with width
				// 300 gives 200. At 60 frames per second each step covers about a sixth of the
				// gap.
				newPos = new Vector3(Mathf.Lerp(newPos.x, ClosedPos.x - PanelRectTransform.rect.width, Time.deltaTime * 10), newPos.y, newPos.z);
				
				Vector3 re = base.transform.eulerAngles;
				re.Set(0, 0, Mathf.Lerp(re.z, 180, 0.1f)); 
				base.transform.eulerAngles = re;

				HeaderTextCanvasRenderer.SetAlpha(Mathf.Lerp(HeaderTextCanvasRenderer.GetAlpha(), 0f, Time.deltaTime * 10));
			}
			else
			{
				// Closing moves a fixed tenth of the gap per frame, independent of frame time.
				newPos = new Vector3(Mathf.Lerp(newPos.x, ClosedPos.x , 0.1f), newPos.y, newPos.z);
				
				Vector3 re = base.transform.eulerAngles;
				re.Set(0, 0, Mathf.Lerp(re.z, 0, 0.1f)); 
				base.transform.eulerAngles = re;

				HeaderTextCanvasRenderer.SetAlpha(Mathf.Lerp(HeaderTextCanvasRenderer.GetAlpha(), 1f, Time.deltaTime * 10));
			}
			
			PanelRectTransform.localPosition = newPos;
		}
	}
	
	public void OnClick()
	{
		ButtonClickSoundController.Instance.Play();
		Loaded = true;
		mVisible = !mVisible;
	}
}
