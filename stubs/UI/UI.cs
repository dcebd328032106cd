// Stand-in for the Unity engine's UI (UnityEngine.UI), events (UnityEngine.Events) and pointer
// events (UnityEngine.EventSystems): labels, images and buttons that hold what the game sets;
// nothing is drawn. A test invokes a button's onClick or a script's pointer handler itself.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> mListeners = new List<UnityAction>();
        public void AddListener(UnityAction _Call) { mListeners.Add(_Call); }
        public void RemoveAllListeners() { mListeners.Clear(); }
        public void Invoke() { foreach (UnityAction a in mListeners.ToArray()) a(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Vector2 pressPosition;
    }
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEngine.Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        internal override Component CloneFor(GameObject _Owner)
        {
            Button copy = (Button)base.CloneFor(_Owner);
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }
    }
    public class Toggle : MonoBehaviour { public bool isOn; }
}
