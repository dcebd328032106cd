/*
 * Pressing shares the JPEG saved as share.jpg in the app's persistent data folder through
 * Android's send intent. It builds the intent over Unity's Java bridge and attaches the file Uri
 * as the stream extra with an image/jpeg type. It then starts the intent from Unity's current
 * activity; release does nothing.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SharePhoto : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public void OnPointerUp(PointerEventData eventData)
	{
	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		// The class object is used only to read the intent's static action and extra names.
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		// The Uri is parsed from the file's path with the file scheme, so the receiving app can open it.
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://"+Application.persistentDataPath+"/share.jpg");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		
		intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");
		
		// Starting an activity needs an Android context, taken here from Unity's player activity.
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity",intentObject);
	}
}
