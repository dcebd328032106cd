/*
 * Drives the settings panel's sound, music and language buttons. On an object named SettingPanel,
 * Start sets each child button's sprite from the saved settings. The click handlers flip a
 * setting, save it, and change the Image on their own object, so the sprite fields must be set on
 * that object too. The music toggle also plays or pauses the entrance music, and the language
 * toggle switches between Turkish and English.
 */
using UnityEngine;

public class SettingController : MonoBehaviour {

	public Sprite TRSprite;
	public Sprite ENSprite;
	
	public Sprite MusicEnabled;
	public Sprite MusicDisabled;
	
	public Sprite SoundEnabled;
	public Sprite SoundDisabled;

	// Use this for initialization
	void Start () 
	{
		// On any other object Start does nothing.
		if(this.name.Equals("SettingPanel"))
		{
			GameObject SoundButton = base.transform.FindChild("SoundButton").gameObject;
			GameObject MusicButton = base.transform.FindChild("MusicButton").gameObject;
			GameObject LanguageButton = base.transform.FindChild("LanguageButton").gameObject;

			UnityEngine.UI.Image mImageSound = SoundButton.GetComponent <UnityEngine.UI.Image>();
			
			if(GameGraph.Setting.SoundEnabled)
			{
				mImageSound.sprite = SoundEnabled;
			}
			else
			{
				mImageSound.sprite = SoundDisabled;
			}

			UnityEngine.UI.Image mImageMusic = MusicButton.GetComponent <UnityEngine.UI.Image>();
			
			if(GameGraph.Setting.MusicEnabled)
			{
				mImageMusic.sprite = MusicEnabled;
			}
			else
			{
				mImageMusic.sprite = MusicDisabled;
			}

			UnityEngine.UI.Image mImageLanguage = LanguageButton.GetComponent <UnityEngine.UI.Image>();
			
			// Any code other than "tr" shows the English sprite.
			if(GameGraph.Setting.LanguageCode.Equals("tr"))
			{
				mImageLanguage.sprite = TRSprite;
			}
			else
			{
				mImageLanguage.sprite = ENSprite;
			}
		}
	}

	public void SoundButtonOnClick()
	{
		ButtonClickSoundController.Instance.Play();
		
		// Changes this object's own Image, not the panel's children.
		UnityEngine.UI.Image mImage = base.GetComponent <UnityEngine.UI.Image>();
		
		// The click above played under the old setting, so turning sound on is silent and turning
		// it off still clicks.
		GameGraph.Setting.SoundEnabled = !GameGraph.Setting.SoundEnabled;
		GameGraph.Setting.Save();

		if(GameGraph.Setting.SoundEnabled)
		{
			mImage.sprite = SoundEnabled;
		}
		else
		{
			mImage.sprite = SoundDisabled;
		}
	}

	public void MusicButtonOnClick()
	{
		ButtonClickSoundController.Instance.Play();

		UnityEngine.UI.Image mImage = base.GetComponent <UnityEngine.UI.Image>();
		
		GameGraph.Setting.MusicEnabled = !GameGraph.Setting.MusicEnabled;
		GameGraph.Setting.Save();
		
		if(GameGraph.Setting.MusicEnabled)
		{
			mImage.sprite = MusicEnabled;
			// Only the entrance music follows this toggle here.
			EnteranceMusicController.Instance.Play();
		}
		else
		{
			mImage.sprite = MusicDisabled;
			EnteranceMusicController.Instance.Pause();
		}
	}

	public void RateGame()
	{
		ButtonClickSoundController.Instance.Play();
		// Opens the game's store listing so the player can rate it.
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.pSelraRio.pFireRacing");
	}

	public void LanguageButtonOnClick()
	{
		ButtonClickSoundController.Instance.Play();
		
		// Codes other than "tr" and "en" leave the language unchanged.
		if(GameGraph.Setting.LanguageCode.Equals("tr"))
		{
			LanguageManager.Select_EN_Language();
		}
		else if(GameGraph.Setting.LanguageCode.Equals("en"))
		{
			LanguageManager.Select_TR_Language();
		}
		
		UnityEngine.UI.Image mImage = base.GetComponent <UnityEngine.UI.Image>();
		
		// The sprite follows whatever LanguageCode holds after the switch.
		if(GameGraph.Setting.LanguageCode.Equals("tr"))
		{
			mImage.sprite = TRSprite;
		}
		else
		{
			mImage.sprite = ENSprite;
		}
	}
}
