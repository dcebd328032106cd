/*
 * Builds modal panels from prefabs at runtime. The two-argument Show gives a single Close button.
 * The other overload loads a Yes/No prefab and hands the caller's event to Yes. Both place the
 * panel under the first Canvas found, reset it to the centre at unit scale, and fill texts through
 * fixed child paths that must match the prefabs.
 */
using UnityEngine;

/// <summary>
/// Deriving from UnityEngine.Object lets the static methods call Instantiate unqualified.
/// </summary>
public class MessageBox : Object {

	public static void Show(string _Header, string _Message)
	{
		Object MessagePanelPrefab = Resources.Load("Prefabs/UI/MessagePanel");
		GameObject MessageInstance = Instantiate(MessagePanelPrefab) as GameObject;
		
		GameObject mainObject = GameObject.FindObjectOfType<Canvas>().gameObject;
		// Appended as the canvas's last child, so it draws above earlier siblings.
		MessageInstance.transform.SetParent(mainObject.transform);
		
		RectTransform rectTransform = MessageInstance.GetComponent<RectTransform>();
		// SetParent keeps the world transform, so scale and position are reset here.
		rectTransform.localScale = new Vector3(1f, 1f, 1f);
		rectTransform.localPosition = Vector3.zero;

		Transform subObjectTransform = MessageInstance.transform.FindChild("SubPanel");

		GameObject No = subObjectTransform.FindChild("No").FindChild("Text").gameObject;
		// Only the button label is localized; header and message appear as passed, so callers hand
		// in localized text, as AddKeyButton does.
		No.GetComponent <UnityEngine.UI.Text>().text = LanguageManager.GetWordValue("Close");
		
		GameObject PanelHeader = subObjectTransform.FindChild("Panel").FindChild("Text").gameObject;
		PanelHeader.GetComponent <UnityEngine.UI.Text>().text = _Header;
		
		GameObject PanelText = subObjectTransform.FindChild("Text").gameObject;
		PanelText.GetComponent <UnityEngine.UI.Text>().text = _Message;
	}

	public static void Show(UnityEngine.UI.Button.ButtonClickedEvent _Event, string _Header, string _Message)
	{
		Object MessagePanelPrefab = Resources.Load("Prefabs/UI/MessagePanelYesNo");
		GameObject MessageInstance = Instantiate(MessagePanelPrefab) as GameObject;
		
		GameObject mainObject = GameObject.FindObjectOfType<Canvas>().gameObject;
		MessageInstance.transform.SetParent(mainObject.transform);
		
		RectTransform rectTransform = MessageInstance.GetComponent<RectTransform>();
		rectTransform.localScale = new Vector3(1f, 1f, 1f);
		rectTransform.localPosition = Vector3.zero;

		Transform subObjectTransform = MessageInstance.transform.FindChild("SubPanel");
		
		GameObject PanelHeader = subObjectTransform.FindChild("Panel").FindChild("Text").gameObject;
		PanelHeader.GetComponent <UnityEngine.UI.Text>().text = _Header;
		
		GameObject PanelText = subObjectTransform.FindChild("Text").gameObject;
		PanelText.GetComponent <UnityEngine.UI.Text>().text = _Message;

		GameObject No = subObjectTransform.FindChild("No").FindChild("Text").gameObject;
		No.GetComponent <UnityEngine.UI.Text>().text = LanguageManager.GetWordValue("No");
		
		GameObject Yes = subObjectTransform.FindChild("Yes").FindChild("Text").gameObject;
		Yes.GetComponent <UnityEngine.UI.Text>().text = LanguageManager.GetWordValue("Yes");

		UnityEngine.UI.Button button = subObjectTransform.FindChild("Yes").GetComponent<UnityEngine.UI.Button>();
		// Replaces the whole event, so listeners set on the prefab's Yes button no longer run and
		// only the caller's do; No keeps the prefab's own handling.
		button.onClick = _Event;
	}
}
