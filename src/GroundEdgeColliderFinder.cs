/*
 * Builds an EdgeCollider2D on an object, or reuses one already there, from every second mesh
 * vertex shifted down by an offset, then activates the object. The coroutine form can wait between
 * vertices; the other does all the work in one call.
 */
using System.Collections;
using UnityEngine;

public class GroundEdgeColliderFinder
{
    public static IEnumerator BuildCollider(GameObject _GameObject, float _OffsetY, bool _UseWait, float _WaitSecond)
    {
        EdgeCollider2D __EdgeCollider2D = _GameObject.GetComponent<EdgeCollider2D>();
        if (__EdgeCollider2D == null)
            __EdgeCollider2D = _GameObject.gameObject.AddComponent<EdgeCollider2D>();

        MeshFilter __MeshFilter = _GameObject.GetComponent<MeshFilter>();
        // Vertices 1, 3, 5 and so on fill slots 0, 1, 2: with 8 vertices, the points come from
        // vertices 1, 3, 5 and 7.
        Vector2[] __PointList = new Vector2[__MeshFilter.mesh.vertexCount / 2];

        for (int i = 1; i < __MeshFilter.mesh.vertexCount; i += 2)
        {
            __PointList[i / 2] = new Vector2(__MeshFilter.mesh.vertices[i].x, __MeshFilter.mesh.vertices[i].y - _OffsetY);

            if (_UseWait)
                yield return new WaitForSeconds(_WaitSecond);
        }

        // Points are assigned only after the loop, so a waiting coroutine never leaves a partly
        // built collider. Activation comes last.
        __EdgeCollider2D.points = __PointList;

        _GameObject.SetActive(true);
    }

    public static void BuildCollider_WithoutCoroutine(GameObject _GameObject, float _OffsetY)
    {
        EdgeCollider2D __EdgeCollider2D = _GameObject.GetComponent<EdgeCollider2D>();
        if (__EdgeCollider2D == null)
            __EdgeCollider2D = _GameObject.gameObject.AddComponent<EdgeCollider2D>();

        MeshFilter __MeshFilter = _GameObject.GetComponent<MeshFilter>();
        Vector2[] __PointList = new Vector2[__MeshFilter.mesh.vertexCount / 2];

        for (int i = 1; i < __MeshFilter.mesh.vertexCount; i += 2)
        {
            __PointList[i / 2] = new Vector2(__MeshFilter.mesh.vertices[i].x, __MeshFilter.mesh.vertices[i].y - _OffsetY);
        }

        __EdgeCollider2D.points = __PointList;

        _GameObject.SetActive(true);
    }
}
