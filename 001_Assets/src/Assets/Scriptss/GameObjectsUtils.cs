/*
 * Static helpers for Unity scene objects. Most of them walk a GameObject and all its descendants
 * recursively, applying one setting at each node: layer, renderer visibility, shadows, colour,
 * shader, material, active state or halo. Each of these walkers visits children from the last
 * index down to the first. A geometry group picks a random point on a disc lying in a plane,
 * taking the plane either from given points or from the mesh triangle under a RaycastHit, and can
 * lift the point along the hit normal. The remaining helpers turn a distance into a time, dedupe
 * and sort an int list, lay out a screen Rect against a camera and map scene names to level
 * numbers; no state is kept between calls.
 */
using UnityEngine;
using System.Collections;

public class GameObjectsUtils
{
	/// <summary>
	/// Sets the layer on gO first, then recurses into each child from the last index down, so the
	/// whole subtree ends on the same layer; childCount is read once before the loop.
	/// </summary>
	public static void SetGOAndChildrensToLayer(int layer, GameObject gO){		
		int count = 0;
		count = gO.transform.childCount;		
		gO.layer = layer;
		while(count > 0){
			count--;
			GameObjectsUtils.SetGOAndChildrensToLayer(layer,gO.transform.GetChild(count).gameObject);
		}
	}
	
	/// <summary>
	/// Picks a random point within radius of center, on the plane through center, planePoint1 and
	/// planePoint2.
	/// </summary>
	public static Vector3 InsideUnitCircleOnPlane (Vector3 center, Vector3 planePoint1, Vector3 planePoint2, float radius)
	{
		Vector3 point;
		
		//points for caculate the plane
		Vector3 v1 = planePoint1 - center;
		Vector3 v2 = planePoint2 - center;	
		
		// v3 is the plane normal, and crossing it with v1 gives v4, a direction in the plane at
		// right angles to v1, so bX and bY form an orthonormal pair. Example: center at the
		// origin, planePoint1 (1,0,0) and planePoint2 (0,0,1) give v3 (0,-1,0) and v4 (0,0,1), and
		// a sample of (1,0.4) yields (1,0,0.4). If the three points are collinear, v3 is zero, bY
		// becomes zero and points land only along v1.
		Vector3 v3 = Vector3.Cross(v1, v2);
		Vector3 v4 = Vector3.Cross(v3, v1);
		Vector3 bX = v1.normalized;
		Vector3 bY = v4.normalized;
		// Random.insideUnitCircle is uniform over the unit disc, so scaling it by radius keeps the
		// sample uniform over the disc of that radius.
		Vector2 circle = Random.insideUnitCircle * radius;
		float x = circle.x;
		float y = circle.y;
		point = center + (x * bX) + (y * bY);		
				
		return point;
	}
	
	/// <summary>
	/// Same as the overload above, but the axes come from planePoint0, planePoint1 and planePoint2
	/// while the disc is centred on center, which need not lie on that plane; the offset is
	/// parallel to it.
	/// </summary>
	public static Vector3 InsideUnitCircleOnPlane (Vector3 center, Vector3 planePoint0, Vector3 planePoint1, Vector3 planePoint2, float radius)
	{
		Vector3 point;
		
		//points for caculate the plane
		Vector3 v1 = planePoint1 - planePoint0;
		Vector3 v2 = planePoint2 - planePoint0;	
		
		Vector3 v3 = Vector3.Cross(v1, v2);
		Vector3 v4 = Vector3.Cross(v3, v1);
		Vector3 bX = v1.normalized;
		Vector3 bY = v4.normalized;
		Vector2 circle = Random.insideUnitCircle * radius;
		float x = circle.x;
		float y = circle.y;
		point = center + (x * bX) + (y * bY);		
				
		return point;
	}
	
	/// <summary>
	/// Uses the triangle under mouseHit to orient the disc, centres the disc on the hit point and
	/// then lifts the result height units along the hit normal.
	/// </summary>
	public static Vector3 InsideUnitCircleOnPlane (RaycastHit mouseHit, float radius, float height)
	{	
		// Any collider other than a MeshCollider has no triangle to read, so the bare hit point is
		// returned with no random offset and no height.
		if(mouseHit.collider as MeshCollider == null )
			return mouseHit.point;
		
		Vector3 point;
		
		MeshCollider c = mouseHit.collider as MeshCollider;
		Mesh mesh = c.sharedMesh;
		Vector3[] vertices = mesh.vertices;
		int[] triangles = mesh.triangles;
		// Triangle t occupies entries 3t, 3t+1 and 3t+2 of the triangles array; for triangleIndex
		// 4 these are entries 12 to 14, each an index into vertices.
		Vector3 p0 = vertices[ triangles[ mouseHit.triangleIndex * 3 + 0]];
		Vector3 p1 = vertices[triangles[ mouseHit.triangleIndex * 3 + 1]];
		Vector3 p2 = vertices[triangles[mouseHit.triangleIndex * 3 + 2]];
		Transform hitTransform = mouseHit.collider.transform;
		// Mesh vertices are in the collider's local space; transforming them to world space makes
		// the axes match the world-space hit point and normal.
		p0 = hitTransform.TransformPoint(p0);
		p1 = hitTransform.TransformPoint(p1);
		p2 = hitTransform.TransformPoint(p2);
		
		//points for calculate the plane
		Vector3 v1 = p1 - p0;
		Vector3 v2 = p2 - p0;				
		Vector3 v3 = Vector3.Cross(v1, v2);
		Vector3 v4 = Vector3.Cross(v3, v1);
		Vector3 bX = v1.normalized;
		Vector3 bY = v4.normalized;
		Vector2 circle = Random.insideUnitCircle * radius;
		float x = circle.x;
		float y = circle.y;
		point =  mouseHit.point + (x * bX) + (y * bY);
		point +=  mouseHit.normal * height;
		return point;
	}
	
	/// <summary>
	/// Finds the surface by casting along -normal from one unit beyond point, then works like the
	/// RaycastHit overload, with altura as the lift.
	/// </summary>
	public static Vector3 InsideUnitCircleOnPlane (Vector3 point, Vector3 normal, float radius, float altura, LayerMask layerMask)
	{	
		Vector3 p;
		// On a miss nothing assigns p again, so the result is Vector3.zero.
		p = new Vector3();
		RaycastHit mouseHit;
		
		if (Physics.Raycast(point + normal, -normal, out mouseHit, Mathf.Infinity, layerMask)){
			if(mouseHit.collider as MeshCollider == null )
				return mouseHit.point;
			
			MeshCollider c = mouseHit.collider as MeshCollider;
			Mesh mesh = c.sharedMesh;
			Vector3[] vertices = mesh.vertices;
			int[] triangles = mesh.triangles;
			Vector3 p0 = vertices[ triangles[ mouseHit.triangleIndex * 3 + 0]];
			Vector3 p1 = vertices[triangles[ mouseHit.triangleIndex * 3 + 1]];
			Vector3 p2 = vertices[triangles[mouseHit.triangleIndex * 3 + 2]];
			Transform hitTransform = mouseHit.collider.transform;
			p0 = hitTransform.TransformPoint(p0);
			p1 = hitTransform.TransformPoint(p1);
			p2 = hitTransform.TransformPoint(p2);
			
			//points for calculate the plane
			Vector3 v1 = p1 - p0;
			Vector3 v2 = p2 - p0;				
			Vector3 v3 = Vector3.Cross(v1, v2);
			Vector3 v4 = Vector3.Cross(v3, v1);
			Vector3 bX = v1.normalized;
			Vector3 bY = v4.normalized;
			Vector2 circle = Random.insideUnitCircle * radius;
			float x = circle.x;
			float y = circle.y;
			p =  mouseHit.point + (x * bX) + (y * bY);
			p +=  mouseHit.normal * altura;

		}
		return p;
	}
	
	/// <summary>
	/// Returns the world-space plane of the mesh triangle under mouseHit.
	/// </summary>
	public static Plane GetPlaneFromMouseHit(RaycastHit mouseHit)
	{
		// For non-mesh colliders the plane is built from three zero points; their cross product is
		// zero, so this plane has a zero normal and no usable orientation.
		if(mouseHit.collider as MeshCollider == null )
			return new Plane(Vector3.zero, Vector3.zero, Vector3.zero);

		Plane p;
		MeshCollider c = mouseHit.collider as MeshCollider;
		Mesh mesh = c.sharedMesh;
		Vector3[] vertices = mesh.vertices;
		int[] triangles = mesh.triangles;
		Vector3 p0 = vertices[ triangles[ mouseHit.triangleIndex * 3 + 0]];
		Vector3 p1 = vertices[triangles[ mouseHit.triangleIndex * 3 + 1]];
		Vector3 p2 = vertices[triangles[mouseHit.triangleIndex * 3 + 2]];
		Transform hitTransform = mouseHit.collider.transform;
		p0 = hitTransform.TransformPoint(p0);
		p1 = hitTransform.TransformPoint(p1);
		p2 = hitTransform.TransformPoint(p2);	
		
		p = new Plane(p0,p1,p2);
		return p;
	}
	
	/// <summary>
	/// Multiplies the distance by velocOnUnit, so the argument acts as time per unit of distance:
	/// 10 units at 0.5 give 5.
	/// </summary>
	public static float TimeFrom2VectorsAndVeloc(Vector3 point1, Vector3 point2, float velocOnUnit)
	{
		float distan = Vector3.Distance(point1, point2);	    
		float time = velocOnUnit * distan;								
		return time;
	}
	
	
	/// <summary>
	/// Sets renderer.enabled across the whole subtree, but an object carrying a VisorException
	/// keeps its renderer as it is; its children are still visited.
	/// </summary>
	public static void ActivateGORendersIncludeChildrens(GameObject myGameObject,bool enable){
		int count = 0;
		count = myGameObject.transform.childCount;
		VisorException _visorException = myGameObject.GetComponent(typeof(VisorException)) as VisorException;
		if(myGameObject.renderer && !_visorException)
			myGameObject.renderer.enabled = enable;	
		while(count > 0)
		{
			count--;
			GameObjectsUtils.ActivateGORendersIncludeChildrens(myGameObject.transform.GetChild(count).gameObject,enable);
		}
	}
	
	/// <summary>
	/// Reports whether an enabled renderer is reached. An object with a renderer answers for itself
	/// alone and its children are not checked; only renderer-less objects search their children,
	/// stopping at the first true.
	/// </summary>
	public static bool CheckGORendersIncludeChildrensAtLeastOne(GameObject myGameObject){
		bool atLeast = false;
		int count = 0;
		count = myGameObject.transform.childCount;
		if(myGameObject.renderer){
			if(myGameObject.renderer.enabled)
				atLeast = true;
		} else {
			while((atLeast == false ) && (count > 0))
			{
				count--;
				atLeast = GameObjectsUtils.CheckGORendersIncludeChildrensAtLeastOne(myGameObject.transform.GetChild(count).gameObject);
			}
		}
		return atLeast;
	} 
	
	/// <summary>
	/// Applies the same cast and receive shadow flags to every renderer in the subtree.
	/// </summary>
	public static void CastAndReceiveShadowsIncludeChildrens(GameObject myGameObject, bool enableCast, bool enableReceive){
		int count = 0;
		count = myGameObject.transform.childCount;
		if(myGameObject.renderer){
			myGameObject.renderer.castShadows = enableCast;
			myGameObject.renderer.receiveShadows = enableReceive;
		}		
		while(count > 0){
			count--;
			GameObjectsUtils.CastAndReceiveShadowsIncludeChildrens(myGameObject.transform.GetChild(count).gameObject,enableCast,enableReceive);
		}
	}
	
	/// <summary>
	/// Each element is unboxed as int, so any other element type throws InvalidCastException.
	/// Contains makes the pass quadratic, and the result is sorted ascending: 3, 1, 3, 2 becomes 1,
	/// 2, 3. An empty list gives an empty list.
	/// </summary>
	public static ArrayList RemoveDuplicatesInt(ArrayList items)
	{
    	ArrayList ret = new ArrayList();
    	int item;
    	foreach (int j in items){
    		item = j;
	    	if(!ret.Contains(item)){	        	
	        	ret.Add(item);
	        }
	    }
	    ret.Sort();
	    return ret;
	}
	
	/// <summary>
	/// Reading renderer.material gives each renderer its own material instance, so only these
	/// objects change colour, not others sharing the asset. The child count is logged at every
	/// node.
	/// </summary>
	public static void ChangeColorIncludeChildrens(GameObject myGameObject, Color myColor){
		int count = 0;
		count = myGameObject.transform.childCount;
		Debug.Log(count);
		if(myGameObject.renderer){
			myGameObject.renderer.material.color = myColor;
		}
		while(count > 0){
			count--;
			GameObjectsUtils.ChangeColorIncludeChildrens(myGameObject.transform.GetChild(count).gameObject, myColor);
		}
	}
	
	/// <summary>
	/// customColor names the shader colour property to set, for shaders whose colour is not the
	/// main one.
	/// </summary>
	public static void ChangeColorIncludeChildrens(GameObject myGameObject, Color myColor, string customColor){
		int count = 0;
		count = myGameObject.transform.childCount;
		if(myGameObject.renderer){
			myGameObject.renderer.material.SetColor(customColor, myColor);
		}
		while(count > 0){
			count--;
			GameObjectsUtils.ChangeColorIncludeChildrens(myGameObject.transform.GetChild(count).gameObject, myColor, customColor);
		}
	}
	
	/// <summary>
	/// Swaps the shader on each renderer's own material instance across the subtree.
	/// </summary>
	public static void ChangeShadersIncludeChildrens(GameObject myGameObject, Shader myShader){
		int count = 0;
		count = myGameObject.transform.childCount;
		
		if(myGameObject.renderer){
			myGameObject.renderer.material.shader = myShader;
		}
		while(count > 0){
			count--;
			GameObjectsUtils.ChangeShadersIncludeChildrens(myGameObject.transform.GetChild(count).gameObject, myShader);
		}
	}
	
	/// <summary>
	/// All four Rect values are first scaled by percent. Inverting an axis measures the position
	/// from the far edge of the camera's pixel area, but inversion is skipped on an axis that is
	/// centred. Centring instead adds half the camera size, using integer division, to the offset.
	/// Example: a camera 800 pixels wide, x 10, width 100, percent 1 and invertLeftToRight give x =
	/// 800 - 110 = 690.
	/// </summary>
	public static Rect SetPositionRect(Camera camera, Rect positionAndSize, float percent, bool invertTopToBottom, bool invertLeftToRight, bool onCenterY, bool onCenterX){
		
		positionAndSize = new Rect(positionAndSize.xMin * percent,
									positionAndSize.yMin * percent,
									positionAndSize.width * percent,
									positionAndSize.height * percent);
		if(invertTopToBottom && !onCenterY){
			positionAndSize = new Rect(positionAndSize.xMin,
									 camera.pixelHeight - (positionAndSize.yMin + positionAndSize.height),
									 positionAndSize.width,
									 positionAndSize.height);
		}
		
		if(invertLeftToRight && !onCenterX){
			positionAndSize = new Rect(camera.pixelWidth - (positionAndSize.xMin + positionAndSize.width),
									 positionAndSize.yMin,
									 positionAndSize.width,
									 positionAndSize.height);	
		}
									 
		if(onCenterX){
			positionAndSize = new Rect(camera.pixelWidth/2 + positionAndSize.xMin,
									 positionAndSize.yMin,
									 positionAndSize.width,
									 positionAndSize.height);				
		}
									 
		if(onCenterY){
			positionAndSize = new Rect(positionAndSize.xMin,
									 camera.pixelHeight/2 + positionAndSize.yMin,
									 positionAndSize.width,
									 positionAndSize.height);				
		}
		
		return positionAndSize;
	}
	
	
	/// <summary>
	/// Replaces the material on renderers in the subtree except on objects with a particle emitter,
	/// a LineRenderer or a VisorException; their children are still visited.
	/// </summary>
	public static void ChangeMaterialIncludeChildrens(GameObject myGameObject, Material myMaterial){
		int count = 0;
		count = myGameObject.transform.childCount;
		LineRenderer _lineRenderer = myGameObject.GetComponent(typeof(LineRenderer)) as LineRenderer;
		VisorException _visorException = myGameObject.GetComponent(typeof(VisorException)) as VisorException;
		if(myGameObject.renderer && !myGameObject.particleEmitter && !_lineRenderer && !_visorException){		
			myGameObject.renderer.material = myMaterial;
		}		
		while(count > 0){
			count--;
			GameObjectsUtils.ChangeMaterialIncludeChildrens(myGameObject.transform.GetChild(count).gameObject, myMaterial);
		}
	}	
	
	/// <summary>
	/// Sets active on the object and recursively on each descendant.
	/// </summary>
	public static void ActiveGameObjectsRunTime(GameObject myGameObject, bool active){
		int count = 0;
		count = myGameObject.transform.childCount;
		myGameObject.active = active;
		while(count > 0){
			count--;
			GameObjectsUtils.ActiveGameObjectsRunTime(myGameObject.transform.GetChild(count).gameObject, active);
		}
	}
	
	/// <summary>
	/// myExceptionGO and everything below it are left untouched, since the recursion stops there.
	/// </summary>
	public static void ActiveGameObjectsRunTime(GameObject myGameObject, bool active, GameObject myExceptionGO){
		int count = 0;
		count = myGameObject.transform.childCount;
		if(myGameObject != myExceptionGO){
			myGameObject.active = active;
			while(count > 0){
				count--;
				GameObjectsUtils.ActiveGameObjectsRunTime(myGameObject.transform.GetChild(count).gameObject, active, myExceptionGO);
			}
		}
	}	
	
	public static void ActiveHaloGameObjects(GameObject myGameObject, bool active){
		int count = 0;
		count = myGameObject.transform.childCount;
		// The halo is looked up by its type name and handled as a Behaviour only to reach its
		// enabled flag; objects without one are passed over.
		UnityEngine.Behaviour halo = myGameObject.GetComponent("Halo") as UnityEngine.Behaviour;
		if(halo){
			halo.enabled = active;
		}
		while(count > 0){
			count--;
			GameObjectsUtils.ActiveHaloGameObjects(myGameObject.transform.GetChild(count).gameObject, active);
		}
	}	
	
	/// <summary>
	/// Maps a level scene name, or its _loadingIn variant, to its number from 1 to 7; any other
	/// name, including null, gives 0. The comparison is case-sensitive.
	/// </summary>
	public static int CurrentLevel(string levelName){
		int currentCamera = 0;
		if(string.Compare(levelName, "level_01") == 0){
			currentCamera = 1;
		}else if(string.Compare(levelName, "level_02") == 0){
			currentCamera = 2;
		}else if(string.Compare(levelName, "level_03") == 0){
			currentCamera = 3;
		}else if(string.Compare(levelName, "level_04") == 0){
			currentCamera = 4;
		}else if(string.Compare(levelName, "level_05") == 0){
			currentCamera = 5;
		}else if(string.Compare(levelName, "level_06") == 0){
			currentCamera = 6;
		}else if(string.Compare(levelName, "level_07") == 0){
			currentCamera = 7;
		}else if(string.Compare(levelName, "level_01_loadingIn") == 0){
			currentCamera = 1;
		}else if(string.Compare(levelName, "level_02_loadingIn") == 0){
			currentCamera = 2;
		}else if(string.Compare(levelName, "level_03_loadingIn") == 0){
			currentCamera = 3;
		}else if(string.Compare(levelName, "level_04_loadingIn") == 0){
			currentCamera = 4;
		}else if(string.Compare(levelName, "level_05_loadingIn") == 0){
			currentCamera = 5;
		}else if(string.Compare(levelName, "level_06_loadingIn") == 0){
			currentCamera = 6;
		}else if(string.Compare(levelName, "level_07_loadingIn") == 0){
			currentCamera = 7;
		}
		return currentCamera;
	}
	
	/// <summary>
	/// Same mapping for the _cinematic scene names; anything else gives 0.
	/// </summary>
	public static int CurrentCinematicLevel(string levelName){
		int currentCamera = 0;
		if(string.Compare(levelName, "level_01_cinematic") == 0){
			currentCamera = 1;
		}else if(string.Compare(levelName, "level_02_cinematic") == 0){
			currentCamera = 2;
		}else if(string.Compare(levelName, "level_03_cinematic") == 0){
			currentCamera = 3;
		}else if(string.Compare(levelName, "level_04_cinematic") == 0){
			currentCamera = 4;
		}else if(string.Compare(levelName, "level_05_cinematic") == 0){
			currentCamera = 5;
		}else if(string.Compare(levelName, "level_06_cinematic") == 0){
			currentCamera = 6;
		}else if(string.Compare(levelName, "level_07_cinematic") == 0){
			currentCamera = 7;
		}
		return currentCamera;
	}	
}
