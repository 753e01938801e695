/*
 * Each frame, raycasts from the mouse through the main camera and outlines the hit mesh triangle
 * with debug lines; a miss, a non-mesh collider or one without a shared mesh draws nothing.
 */
using UnityEngine;

public class HitTriangleCS : MonoBehaviour {
	
	private	RaycastHit mouseHit;
    private MeshCollider meshCollider = null;
    private Mesh mesh = null;
    private Vector3[] vertices = null;
    private int[] triangles = null;
   
    Vector3 p0, p1, p2;
	
	Transform hitTransform;
	
	
	void Update () {
	
        if(!Physics.Raycast(Camera.mainCamera.ScreenPointToRay(Input.mousePosition),out mouseHit))
            return;
		
        meshCollider = mouseHit.collider as MeshCollider;
        if(meshCollider == null || meshCollider.sharedMesh == null)
            return;
		
		
        mesh = meshCollider.sharedMesh;
        vertices = mesh.vertices;
        triangles = mesh.triangles;
		
        // Each triangle is three consecutive entries in triangles; triangleIndex 4 reads entries
        // 12, 13 and 14 as vertex indices.
        p0 = vertices[triangles[mouseHit.triangleIndex * 3 + 0]];
        p1 = vertices[triangles[mouseHit.triangleIndex * 3 + 1]];
        p2 = vertices[triangles[mouseHit.triangleIndex * 3 + 2]];
        hitTransform = mouseHit.collider.transform;
		
        // Mesh vertices are local to the collider's object, so they are moved to world space to
        // line up with the object.
        p0 = hitTransform.TransformPoint(p0);
        p1 = hitTransform.TransformPoint(p1);
        p2 = hitTransform.TransformPoint(p2);
        Debug.DrawLine(p0, p1);
        Debug.DrawLine(p1, p2);
        Debug.DrawLine(p2, p0);

    }
	
	
}
