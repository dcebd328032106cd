/*
 * Shows the gold total with digit grouping, e.g. 12345 as "12,345" under an English culture and
 * zero as "0"; Refresh re-reads it after changes.
 */
using UnityEngine;

public class GoldTextInEnterance : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		UnityEngine.UI.Text mText = GetComponent <UnityEngine.UI.Text>();

		mText.text = string.Format("{0:#,###0}", GameGraph.Gold.Gold);
	}

	public void Refresh()
	{
		gameObject.GetComponent <UnityEngine.UI.Text>().text = string.Format("{0:#,###0}", GameGraph.Gold.Gold);
	}
}
