using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// In-run button of the rocket: it fires while held, when the skill is bought. InActive is true
/// while it fires; RocketSoundController follows it.
/// </summary>
public class cRocketButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public static cRocketButton Insatance;

    public bool InActive = false;

    void Awake()
    {
        Insatance = this;
    }

    void Start()
    {
        // Shown only when the skill is bought, like the rocket on the car.
        gameObject.SetActive(GameGraph.IsBought_Rocket);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (GameGraph.IsBought_Rocket && !GameGraph.IsDead)
        {
            InActive = true;
            GameGraph.PlayerController.Rocket();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (InActive)
        {
            InActive = false;
            GameGraph.PlayerController.RocketFree();
        }
    }
}
