/*
 * Offers two keys for a finished ad view, then stays hidden for KeyReloadSecond seconds after the
 * last award. Start hides the object while that cooldown runs and lowers the button by HideInc
 * when no ad is ready. Update then eases it toward the raised or lowered spot. OnClick leads to
 * ShowAds, whose result callback saves the keys and the time stamp that Start reads on later
 * loads.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AddKeyButton : cBaseLanguageRefresher 
{
	public int KeyReloadSecond;

	private KeyTextInEnterance mKeyTextInEnterance;
	/// <summary>
	/// Set when an ad starts and cleared only by an unfinished result, so taps during an ad start
	/// no second one.
	/// </summary>
	private bool IsShowed = false;
	public float HideInc;
	private Vector2 StartPosition;

	private RectTransform mRectTransform;

	// Use this for initialization
	void Start () 
	{
		mKeyTextInEnterance = GameObject.FindObjectOfType<KeyTextInEnterance>();

		System.DateTime _LastKeyTime;
		
		// Reads the stamp written by GetTimestamp, and with no parseable stamp the button stays.
		// Example: KeyReloadSecond 600 and a stamp 300 seconds old hides it.
		if(System.DateTime.TryParseExact(GameGraph.Setting.LastKeyTime, "yyyyMMddHHmmssfff", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out _LastKeyTime)
			&& (System.DateTime.Now - _LastKeyTime).TotalSeconds <= KeyReloadSecond)
		{
			base.gameObject.SetActive(false);
		}

		mRectTransform = base.GetComponent <RectTransform>();
		// Captured before the lowering below, so StartPosition is the raised spot.
		StartPosition = mRectTransform.transform.localPosition;

		if(!Advertisement.IsReady())
		{
			mRectTransform.transform.localPosition = new Vector2(StartPosition.x, StartPosition.y - HideInc);
		}

	}

	
	// Update is called once per frame
	void Update () 
	{
		if(!Advertisement.isShowing)
		{
			if(Advertisement.IsReady())
			{
				// Each frame covers a tenth of the remaining gap, e.g. 100 units away becomes 90,
				// then 81.
				mRectTransform.transform.localPosition = Vector2.Lerp(mRectTransform.transform.localPosition, new Vector2(StartPosition.x, StartPosition.y), 0.1f);
			}
			else
			{
				mRectTransform.transform.localPosition = Vector2.Lerp(mRectTransform.transform.localPosition, new Vector2(StartPosition.x, StartPosition.y - HideInc), 0.1f);
			}
		}
	}

	public override void RefreshLanguage ()
	{

	}
	
	// Converts a DateTime to a timestamp.
	public static string GetTimestamp(System.DateTime value)
	{
		return value.ToString("yyyyMMddHHmmssfff");
	}

	public void OnClick()
	{
		if(IsShowed == false)
		{
			ShowAds();
		}
		
	}

	private void ShowAds()
	{
		if(Advertisement.isInitialized && IsShowed == false && Advertisement.IsReady())
		{
			IsShowed = true;
			
			ShowOptions options = new ShowOptions();
			options.resultCallback = AdsCallBackHandler;
			
			Advertisement.Show(null, options);
		}
		else if(!Advertisement.IsReady())
		{
			MessageBox.Show(LanguageManager.GetWordValue("ConnectionError"), LanguageManager.GetWordValue("NeedInternet"));
		}
	}

	private void AdsCallBackHandler(ShowResult _Result)
	{
		if(_Result == ShowResult.Finished)
		{
			GameGraph.Setting.KeyCount += 2;
			GameGraph.Setting.LastKeyTime = GetTimestamp(System.DateTime.Now);
			GameGraph.Setting.Save();

			mKeyTextInEnterance.Refresh();

			this.gameObject.SetActive(false);
		}
		else
		{
			// Skipped or failed views clear the flag so the button can be tapped again.
			IsShowed = false;
		}
	}
}
