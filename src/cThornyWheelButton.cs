using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// In-run button of the studded wheels: each press, when the skill is bought, opens or closes the
/// studs and re-applies the wheels, whose friction gets IncramentFriction while Active.
/// </summary>
public class cThornyWheelButton : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Set in Awake: cBasePlayer reads it when it first sets up its wheels, so the button must be
    /// in the run scene even when the skill is not bought.
    /// </summary>
    public static cThornyWheelButton Instance;

    public bool Active = false;
    public float IncramentFriction = 1f;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Shown only when the skill is bought, like the studded wheels themselves.
        gameObject.SetActive(GameGraph.IsBought_ThornyWheel);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (GameGraph.IsBought_ThornyWheel && !GameGraph.IsDead)
        {
            Active = !Active;

            // The list is null when no car part holds a studded wheel.
            if (cStuddedWheelManager.StuddedWheelManagerList != null)
            {
                for (int i = 0; i < cStuddedWheelManager.StuddedWheelManagerList.Count; i++)
                {
                    if (Active)
                    {
                        cStuddedWheelManager.StuddedWheelManagerList[i].Open();
                    }
                    else
                    {
                        cStuddedWheelManager.StuddedWheelManagerList[i].Close();
                    }
                }
            }

            GameGraph.PlayerController.ReInitWheel();
        }
    }
}
