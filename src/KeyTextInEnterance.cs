/*
 * Shows the key count with the same grouping as gold. The static Instance lets RefreshText update
 * the label without a reference, and OnDestroy clears it, so RefreshText does nothing while no
 * label exists.
 */
using UnityEngine;

public class KeyTextInEnterance : MonoBehaviour {

	public static KeyTextInEnterance Instance;

	void Awake()
	{
		Instance = this;
	}
	void OnDestroy()
	{
		Instance = null;
	}

	public static void RefreshText()
	{
		if(Instance != null)
		{
			Instance.Refresh();
		}
	}

	// Use this for initialization
	void Start () 
	{
		UnityEngine.UI.Text mText = GetComponent <UnityEngine.UI.Text>();
		
		mText.text = string.Format("{0:#,###0}", GameGraph.Setting.KeyCount);
	}
	
	public void Refresh()
	{
		gameObject.GetComponent <UnityEngine.UI.Text>().text = string.Format("{0:#,###0}", GameGraph.Setting.KeyCount);
	}
}
