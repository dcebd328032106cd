/*
 * On-screen gas pedal: pressing calls Gas and releasing calls GasPedalFree. With manual gears, a
 * release dragged farther than GearChangePositionValue from the press point shifts up or down by
 * the drag's vertical direction. The first release with manual gears also shows the tutorial panel
 * once, under the scene's Canvas, when the setting asks for it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GasPedal : MonoBehaviour , IPointerDownHandler, IPointerUpHandler
{
	public GameObject TutorialPanel;
	public float GearChangePositionValue;
	public bool TutorialShowed;

	public void OnPointerDown(PointerEventData eventData)
	{
		GameGraph.PlayerController.Gas();
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		GameGraph.PlayerController.GasPedalFree();

		if(Vector2.Distance(eventData.position,eventData.pressPosition) > GearChangePositionValue && !GameGraph.AutomaticGear)
		{
			if(eventData.position.y > eventData.pressPosition.y)
			{
				GameGraph.PlayerController.GearUp();
			}
			else if(eventData.position.y < eventData.pressPosition.y)
			{
				GameGraph.PlayerController.GearDown();
			}
		}

		if(!GameGraph.AutomaticGear && GameGraph.Setting.ShowManuelGearTutorial && !TutorialShowed)
		{
			TutorialShowed = true;
			GameObject TutorialPanelObject = (GameObject)Instantiate(TutorialPanel);
			TutorialPanelObject.transform.SetParent(FindObjectOfType<Canvas>().gameObject.transform);
			RectTransform rectTransform = TutorialPanelObject.GetComponent<RectTransform>();
			// Scale and position are set after SetParent, so the panel sits centered at unit scale
			// in the canvas.
			rectTransform.localScale = new Vector3(1F,1F,1F);
			rectTransform.localPosition = Vector3.zero;
		}
	}
}
