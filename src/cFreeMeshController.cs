/*
 * Keeps its own active flag; passing false also deactivates the GameObject, while true only sets
 * the flag.
 */
using UnityEngine;
public class cFreeMeshController : MonoBehaviour
{
    bool MyActive;
    public bool IsActive()
    {
        return MyActive;
    }
    public void MySetActive(bool _Active)
    {
        if (!_Active)
        {
            gameObject.SetActive(false);
        }
        MyActive = _Active;
    }
}
