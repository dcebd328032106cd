/*
 * Registers itself as the static Manager on Awake, then in Start looks up the scene's air-time and
 * flip text controllers for others to reach.
 */
using UnityEngine;

public class GameTextPooling : MonoBehaviour
{

    public AirTimeTextControllerScript AirTimeText;
    public FlipTextControllerScript FlipText;

    public static GameTextPooling Manager;

    void Awake()
    {
        Manager = this;
    }
	// Use this for initialization
	void Start ()
    {
        this.AirTimeText = FindObjectOfType<AirTimeTextControllerScript>();
        this.FlipText = FindObjectOfType<FlipTextControllerScript>();
    }
}
