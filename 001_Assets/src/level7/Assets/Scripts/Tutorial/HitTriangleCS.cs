using UnityEngine;

/// <summary>
/// Draws the outline of the mesh triangle under the mouse using debug lines, which last one frame.
/// </summary>
public class HitTriangleCS : MonoBehaviour 
{
	RaycastHit mouseHit;
	
	MeshCollider meshCollider;
	Mesh mesh;
	
	Vector3[] vertices;
	int[] triangles;
	
	Vector3 p0,p1,p2;
	
	Transform hitTransform;
	
	/// <summary>
	/// The triangles array holds three vertex indices per triangle, so triangleIndex 4 reads
	/// entries 12, 13 and 14. triangleIndex only has meaning for MeshCollider hits, which is why
	/// other colliders return early.
	/// </summary>
	void Update()
	{
		
		// comprobando si el Raytrace llega a mi componente "meshCollider"
		if (!Physics.Raycast(Camera.mainCamera.ScreenPointToRay(Input.mousePosition), out mouseHit))
			return;
		
		// asignando componente "meshCollider" a la variable "meshCollider"
		meshCollider = mouseHit.collider as MeshCollider;
		
		// por si no hubiera "meshCollider" salir de la funcion evitando error
		if (meshCollider == null || meshCollider.sharedMesh == null)
			return;
		
		// asignando Mesh del "meshCollider"
		mesh = meshCollider.sharedMesh;
		
		// asignando todo vertices del "mesh" en variable "vertices"
		vertices = mesh.vertices;
		
		// asignando todos los indices de triangulos del "mesh" en variable "triangles"
		triangles = mesh.triangles;
		
		// asignando vertice base[0] del triangulo local
		p0 = vertices [triangles [mouseHit.triangleIndex * 3 + 0]];
		// asignando vertice base[1] del triangulo local
		p1 = vertices [triangles [mouseHit.triangleIndex * 3 + 1]];
		// asignando vertice base[2] del triangulo local
		p2 = vertices [triangles [mouseHit.triangleIndex * 3 + 2]];
		
		// variable de ayuda para evitar que el triangulo se mantenga local y se pueda vera cualquier angulo
		hitTransform = mouseHit.collider.transform;
		
		// los vertices del triangulo comenzaran a ser interpretados globalmente
		// basados en la transformacion de la esfera.
		p0 = hitTransform.TransformPoint(p0);
		p1 = hitTransform.TransformPoint(p1);
		p2 = hitTransform.TransformPoint(p2);
		
		
		//-----despues comenzaremos a dibujar el triangulo con debuger------
		
		// dibujar linea de vertice1 a vertice2
		Debug.DrawLine(p0, p1);
		// dibujar linea de vertice2 a vertice3
		Debug.DrawLine(p1, p2);
		// dibujar linea de vertice3 a vertice1
		Debug.DrawLine(p2, p0);
	}
}
