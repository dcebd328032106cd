/*
 * Pairs a pooled ground object with its cFreeMeshController; GroundPooling stores these pairs and
 * checks free state through the controller.
 */
using UnityEngine;

public struct cFreeMeshControllerToGameObjectMatcher
{
    public cFreeMeshController FreeMeshController;
    public GameObject mGameObject;

    public cFreeMeshControllerToGameObjectMatcher(GameObject _GameObject, cFreeMeshController _FreeMeshController)
    {
        mGameObject = _GameObject;
        FreeMeshController = _FreeMeshController;
    }
}
