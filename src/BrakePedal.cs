/*
 * Relays touches on this UI element to the shared player controller: pressing calls Brake,
 * releasing frees the pedal.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems; // Required when Using UI elements.

public class BrakePedal : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    public void OnPointerDown(PointerEventData eventData)
    {
        GameGraph.PlayerController.Brake ();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Unity sends this to the element that took the press, so each release follows a Brake
        // call.
        GameGraph.PlayerController.BrakePedalFree ();
    }
}
