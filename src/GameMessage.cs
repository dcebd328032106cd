using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short toast on the first Canvas: an icon by type, a count beside it and a text, gone after the
/// given seconds. Show adds a new panel each call; toasts shown together are stacked downward.
/// </summary>
public class GameMessage : MonoBehaviour
{
    /// <summary>
    /// Height of one toast, used to stack the ones still showing.
    /// </summary>
    public static float MessageHeight = 120f;

    private float mHideTime;

    /// <summary>
    /// The panel needs Image, CountText and Text children. With GameMessageType.None the icon is
    /// hidden.
    /// </summary>
    public static void Show(string _Count, GameMessageType _Type, string _Text, float _Seconds)
    {
        // Counted before the new one is added, so the first toast sits at the centre.
        int __Showing = FindObjectsOfType<GameMessage>().Length;

        Object MessagePanelPrefab = Resources.Load("Prefabs/UI/GameMessagePanel");
        GameObject MessageInstance = Instantiate(MessagePanelPrefab) as GameObject;

        GameObject mainObject = GameObject.FindObjectOfType<Canvas>().gameObject;
        MessageInstance.transform.SetParent(mainObject.transform);

        RectTransform rectTransform = MessageInstance.GetComponent<RectTransform>();
        // Reparenting can alter the scale and position, so they are reset as MessageBox does.
        rectTransform.localScale = new Vector3(1f, 1f, 1f);
        rectTransform.localPosition = new Vector3(0, -MessageHeight * __Showing, 0);

        GameObject Icon = MessageInstance.transform.FindChild("Image").gameObject;
        if (_Type == GameMessageType.None)
        {
            Icon.SetActive(false);
        }
        else
        {
            // E.g. GameMessageType.Key loads "Images/UI/GameMessage_Key".
            Sprite sprite = Resources.Load("Images/UI/GameMessage_" + _Type.ToString(), typeof(Sprite)) as Sprite;
            Icon.GetComponent<Image>().sprite = sprite;
        }

        MessageInstance.transform.FindChild("CountText").gameObject.GetComponent<Text>().text = _Count;
        MessageInstance.transform.FindChild("Text").gameObject.GetComponent<Text>().text = _Text;

        GameMessage __Message = MessageInstance.GetComponent<GameMessage>();
        if (__Message == null)
        {
            __Message = MessageInstance.AddComponent<GameMessage>();
        }
        // Unscaled, so a toast shown just before the end screen freezes time still goes away.
        __Message.mHideTime = Time.unscaledTime + _Seconds;
    }

    void Update()
    {
        if (Time.unscaledTime > mHideTime)
        {
            Destroy(gameObject);
        }
    }
}
