using UnityEngine;
using System.Collections;

public class GameObjectsUtils
{
	
	/// <summary>
	///Change Layers
	/// </summary>
	
	public static void SetGOAndChildrensToLayer (int layer, GameObject gO)
	{
			
		int childCount =0;
		childCount= gO.transform.childCount;
			gO.layer = layer;
		while (childCount > 0) {
			childCount--;
			SetGOAndChildrensToLayer (layer, gO.transform.GetChild (childCount).gameObject);
		}
		
	}
	/// <summary>
	/// Returns a random point within radius of center. The offset lies in the plane spanned by the
	/// two directions from center. Collinear points make the normal zero, which leaves only offsets
	/// along vector1.
	/// </summary>
	public static Vector3 InsideUnitCircleOnPlane (Vector3 center, Vector3 planePoint1, Vector3 planePoint2, float radius)
	{	
		Vector3 newPosInside= new Vector3();
	// Choose a vector (or something similar) within in the plane	
	Vector3 vector1		= planePoint1-center; 
	Vector3 vector2		= planePoint2-center; 
 
	// Calculate the cross product of the two vectors (not normalized)
	Vector3 normalvector= Vector3.Cross(vector1, vector2);	
 
	// Calculate a tangent vector in the plane from the normal and some random vector 
	Vector3 tangentVector1	= Vector3.Cross (normalvector, vector1);
	// from this tangential vector circular motion can be simulated;
 
 
	Vector3 i				= vector1.normalized;	
	// k is perpendicular to vector1 within the plane, so i and k form an orthonormal 2D basis for
	// the circle sample.
	Vector3 k				= tangentVector1.normalized;		
	Vector2 inCircle2D		= Random.insideUnitCircle*radius;
	float x					= inCircle2D.x;
	float y					= inCircle2D.y;	
	newPosInside			= center + (x * i + y * k);
	return newPosInside;	
}
	/// <summary>
	/// Same as the overload above, but the plane comes from three points and center need not lie on
	/// it. The offset is only parallel to that plane.
	/// </summary>
	public static Vector3 InsideUnitCircleOnPlane (Vector3 center, Vector3 planePoint0, Vector3 planePoint1, Vector3 planePoint2, float radius)
	{	
		Vector3 newPosInside= new Vector3();
	// Choose a vector (or something similar) within in the plane	
	Vector3 vector1		= planePoint1-planePoint0; 
	Vector3 vector2		= planePoint2-planePoint0; 
 
	// Calculate the cross product of the two vectors (not normalized)
	Vector3 normalvector= Vector3.Cross(vector1, vector2);	
 
	// Calculate a tangent vector in the plane from the normal and some random vector 
	Vector3 tangentVector1	= Vector3.Cross (normalvector, vector1);
	// from this tangential vector circular motion can be simulated;
 
 
	Vector3 i				= vector1.normalized;	
	Vector3 k				= tangentVector1.normalized;		
	Vector2 inCircle2D		= Random.insideUnitCircle*radius;
	float x					= inCircle2D.x;
	float y					= inCircle2D.y;	
	newPosInside			= center + (x * i + y * k);
	return newPosInside;	
}	
	/// <summary>
	/// A hit on anything but a MeshCollider returns the exact hit point, with no random offset and
	/// no height.
	/// </summary>
	public static Vector3 InsideUnitCircleOnPlane(RaycastHit mouseHit, float radius, float height)
	{	if (mouseHit.collider as MeshCollider == null) {
				return mouseHit.point;
			
			}
		Vector3 newPosInside= new Vector3();

		MeshCollider meshhit=mouseHit.collider as MeshCollider;
		Mesh mesh = meshhit.sharedMesh;
		Vector3[] vertices = mesh.vertices;
        int[] triangles = mesh.triangles;

        // triangleIndex selects three consecutive entries of the index array. Triangle 4 uses
        // entries 12, 13 and 14.
        Vector3 mouseHitPosP0 = vertices[ triangles[mouseHit.triangleIndex * 3] ];
        Vector3 mouseHitPosP1 = vertices[ triangles[mouseHit.triangleIndex * 3 + 1] ];
        Vector3 mouseHitPosP2 = vertices[ triangles[mouseHit.triangleIndex * 3 + 2] ];

        Transform hitTransform = mouseHit.collider.transform;
        // The mesh vertices are in local space. They are moved to world space so that the basis
        // matches mouseHit.point.
        mouseHitPosP0 = hitTransform.TransformPoint(mouseHitPosP0);
        mouseHitPosP1 = hitTransform.TransformPoint(mouseHitPosP1);
        mouseHitPosP2 = hitTransform.TransformPoint(mouseHitPosP2);
		
	
		
		Vector3 vector1		= mouseHitPosP1-mouseHitPosP0; 
	Vector3 vector2		= mouseHitPosP2-mouseHitPosP0; 
 
	// Calculate the cross product of the two vectors (not normalized)
	Vector3 normalvector= Vector3.Cross(vector1, vector2);	
 
	// Calculate a tangent vector in the plane from the normal and some random vector 
	Vector3 tangentVector1	= Vector3.Cross (normalvector, vector1);
	// from this tangential vector circular motion can be simulated;
 
 
	Vector3 i				= vector1.normalized;	
	Vector3 k				= tangentVector1.normalized;		
	Vector2 inCircle2D		= Random.insideUnitCircle*(radius);
	float x					= inCircle2D.x;
	float y					= inCircle2D.y;	
	newPosInside			= mouseHit.point + (x * i + y * k);
	// Lifts the result off the surface along the hit normal. A height of 0 leaves it on the
	// triangle's plane.
	newPosInside+=mouseHit.normal*height;
	
	return newPosInside;
	}

	/// <summary>
	/// Casts from point + normal back along -normal, so the surface under point is found even when
	/// point lies on it. With no hit, the result is Vector3.zero.
	/// </summary>
	public static Vector3 InsideUnitCircleOnPlane (Vector3 point, Vector3 normal, float radius, float altura, LayerMask layerMask)
	{	
		Vector3 newPosInside= new Vector3();
		

		RaycastHit mouseHit;
        if (Physics.Raycast(point + normal, -normal, out mouseHit, Mathf.Infinity, layerMask.value))
        {
			if (mouseHit.collider as MeshCollider == null) {
				return mouseHit.point;
			
			}
	MeshCollider meshhit=mouseHit.collider as MeshCollider;
		Mesh mesh = meshhit.sharedMesh;
		Vector3[] vertices = mesh.vertices;
        int[] triangles = mesh.triangles;

        Vector3 mouseHitPosP0 = vertices[ triangles[mouseHit.triangleIndex * 3] ];
        Vector3 mouseHitPosP1 = vertices[ triangles[mouseHit.triangleIndex * 3 + 1] ];
        Vector3 mouseHitPosP2 = vertices[ triangles[mouseHit.triangleIndex * 3 + 2] ];
        Transform hitTransform = mouseHit.collider.transform;
        mouseHitPosP0 = hitTransform.TransformPoint(mouseHitPosP0);
        mouseHitPosP1 = hitTransform.TransformPoint(mouseHitPosP1);
        mouseHitPosP2 = hitTransform.TransformPoint(mouseHitPosP2);
		
		Vector3 vector1		= mouseHitPosP1-mouseHitPosP0; 
	Vector3 vector2		= mouseHitPosP2-mouseHitPosP0; 		
	// Calculate the cross product of the two vectors (not normalized)
	Vector3 normalvector= Vector3.Cross(vector1, vector2);		
	// Calculate a tangent vector in the plane from the normal and some random vector 
	Vector3 tangentVector1	= Vector3.Cross (normalvector, vector1);
	// from this tangential vector circular motion can be simulated;
 
 
	Vector3 i				= vector1.normalized;	
	Vector3 k				= tangentVector1.normalized;		
	Vector2 inCircle2D		= Random.insideUnitCircle*(radius);
	float x					= inCircle2D.x;
	float y					= inCircle2D.y;	
	newPosInside			= mouseHit.point + (x * i + y * k);
	newPosInside+=mouseHit.normal*altura;
	
		}	
	return newPosInside;	
}
	/// <summary>
	/// For a non-mesh collider this returns a default Plane with a zero normal. Callers cannot tell
	/// that apart from a real plane unless they check for it.
	/// </summary>
	public static Plane GetPlaneFromMouseHit(RaycastHit mouseHit)
	{
		if (mouseHit.collider as MeshCollider == null) {
			return new Plane();
			
		}
		Plane planeFromMouse;
		MeshCollider meshhit=mouseHit.collider as MeshCollider;
		Mesh mesh = meshhit.sharedMesh;
		Vector3[] vertices = mesh.vertices;
        int[] triangles = mesh.triangles;

        Vector3 mouseHitPosP0 = vertices[ triangles[mouseHit.triangleIndex * 3] ];
        Vector3 mouseHitPosP1 = vertices[ triangles[mouseHit.triangleIndex * 3 + 1] ];
        Vector3 mouseHitPosP2 = vertices[ triangles[mouseHit.triangleIndex * 3 + 2] ];

        Transform hitTransform = mouseHit.collider.transform;
        mouseHitPosP0 = hitTransform.TransformPoint(mouseHitPosP0);
        mouseHitPosP1 = hitTransform.TransformPoint(mouseHitPosP1);
        mouseHitPosP2 = hitTransform.TransformPoint(mouseHitPosP2);
		// The winding order of the three vertices sets which way the plane normal points.
		planeFromMouse=new Plane(mouseHitPosP0,mouseHitPosP1,mouseHitPosP2);
		return planeFromMouse;		
		}
	/// <summary>
	/// Returns velocOnUnit multiplied by the distance. A factor of 2 over a distance of 5 gives 10.
	/// </summary>
	public static float TimeFrom2VectorsAndVeloc(Vector3 point1,Vector3 point2, float velocOnUnit)
	{
		
		float distance=Vector3.Distance(point1,point2);
		float velocOnTime= velocOnUnit * distance;
		return velocOnTime;
	}

	/// <summary>
	/// Activates the game objects renders include childrens.
	/// </summary>
	/// <param name='myGameObject'>
	/// My game object.
	/// </param>
	/// <param name='enable'>
	/// Enable.
	/// </param>
	public static void ActivateGORendersIncludeChildrens(GameObject myGameObject, bool enable)
    {
        int childCount = 0;
        childCount = myGameObject.transform.childCount;
		// An object carrying VisorException keeps its own renderer state, but its children are
		// still processed.
		VisorException visorException =myGameObject.GetComponent(typeof(VisorException)) as VisorException;
		if (myGameObject.renderer && !visorException) {
			myGameObject.renderer.enabled = enable;
		}		
        while (childCount > 0) {        
            childCount--;
            ActivateGORendersIncludeChildrens(myGameObject.transform.GetChild(childCount).gameObject, enable);
        }
    }	
	
	/// <summary>
	/// Stops as soon as any enabled renderer is found. Children are searched from the last index
	/// down.
	/// </summary>
	public static bool CheckGORendersIncludeChildrensAtLeastOne(GameObject myGameObject){
		int childCount=0;
		childCount=myGameObject.transform.childCount;
		bool activeRenders=false;
		if(myGameObject.renderer){
			if(myGameObject.renderer.enabled){
				activeRenders=true;
				
				}
			
			}
			if(!activeRenders){
				while(!activeRenders && childCount>0){
					childCount--;
					activeRenders=CheckGORendersIncludeChildrensAtLeastOne(myGameObject.transform.GetChild(childCount).gameObject);				
				
				}
			}
		return activeRenders;
		}
	
	/// <summary>
	/// Casts the and receive shadows include childrens.
	/// </summary>
	/// <param name='myGameObject'>
	/// My game object.
	/// </param>
	/// <param name='enableCast'>
	/// Enable cast.
	/// </param>
	/// <param name='enableReceive'>
	/// Enable receive.
	/// </param>
	public static void CastAndReceiveShadowsIncludeChildrens(GameObject myGameObject, bool enableCast, bool enableReceive)
    {    
        int childCount = 0;
        childCount = myGameObject.transform.childCount;		
        if (myGameObject.renderer) {
            myGameObject.renderer.castShadows = enableCast;
            myGameObject.renderer.receiveShadows = enableReceive;
        }
        while (childCount > 0) {        
            childCount--;
            CastAndReceiveShadowsIncludeChildrens(myGameObject.transform.GetChild(childCount).gameObject, enableCast, enableReceive);
        }
    }
	/// <summary>
	/// Removes the duplicates int.
	/// </summary>
	/// <returns>
	/// The duplicates int.
	/// </returns>
	/// <param name='items'>
	/// Items.
	/// </param>
	public static System.Collections.ArrayList RemoveDuplicatesInt(System.Collections.ArrayList items)
	{
	System.Collections.ArrayList noDupes = new System.Collections.ArrayList();
	foreach (int str in items)
	if (!noDupes.Contains(str))
		noDupes.Add(str);
	noDupes.Sort();
	return noDupes;
}
	
	/// <summary>
	/// Changes the color include childrens.
	/// </summary>
	/// <param name='myGameObject'>
	/// My game object.
	/// </param>
	/// <param name='myColor'>
	/// My color.
	/// </param>
	public static void ChangeColorIncludeChildrens(GameObject myGameObject, Color myColor) {
        int childCount = 0;
        childCount = myGameObject.transform.childCount;
		// Logs once for every node visited in the hierarchy.
		Debug.Log(childCount);
        if (myGameObject.renderer) {
			// Accessing renderer.material gives each renderer its own material instance, so shared
			// materials are left unchanged.
			myGameObject.renderer.material.color = myColor;
        }
        while (childCount > 0) {        
            childCount--;
            ChangeColorIncludeChildrens(myGameObject.transform.GetChild(childCount).gameObject,myColor);
        }
    }
    /// <summary>
    /// Changes the color include childrens.
    /// </summary>
    /// <param name='myGameObject'>
    /// My game object.
    /// </param>
    /// <param name='myColor'>
    /// My color.
    /// </param>
    public static void ChangeColorIncludeChildrens(GameObject myGameObject,  Color myColor, string customColor)
    {
        int childCount = 0;
        childCount = myGameObject.transform.childCount;
        if (myGameObject.renderer)
        {
            // customColor is the shader property name that receives the colour.
            myGameObject.renderer.material.SetColor(customColor, myColor);            
        }
        while (childCount > 0)
        {
            childCount--;
            ChangeColorIncludeChildrens(myGameObject.transform.GetChild(childCount).gameObject, myColor, customColor);
        }
    }

	/// <summary>
	/// Changes the shaders include childrens.
	/// </summary>
	/// <param name='myGameObject'>
	/// My game object.
	/// </param>
	/// <param name='myShader'>
	/// My shader.
	/// </param>
	public static void ChangeShadersIncludeChildrens(GameObject myGameObject, Shader myShader)
	{
        int childCount = 0;
        childCount = myGameObject.transform.childCount;
        if (myGameObject.renderer){
            myGameObject.renderer.material.shader = myShader;
        }
        while (childCount > 0) {
            childCount--;
            ChangeShadersIncludeChildrens(myGameObject.transform.GetChild(childCount).gameObject,myShader);
        }
    }
    /// <summary>
    /// Scales the rect by percent first, then applies the flips, so mirroring works on the scaled
    /// size. Centering on an axis replaces the flip on that axis.
    /// </summary>
    public static Rect SetPositionRect(Camera camera,Rect positionAndSize, float percent, bool invertTopToBottom, bool invertLeftToRight, bool onCenterY, bool onCenterX)
    {
        positionAndSize = new Rect(positionAndSize.xMin * percent, positionAndSize.yMin * percent, positionAndSize.width * percent, positionAndSize.height * percent);
        if (invertTopToBottom && !onCenterY)
        {
            positionAndSize = new Rect(positionAndSize.xMin, camera.pixelHeight - (positionAndSize.yMin + positionAndSize.height), positionAndSize.width, positionAndSize.height);
        }
        if (invertLeftToRight && !onCenterX)
        {
            // With an 800 px camera and a rect at x 10, width 100, the flipped x is 800 - 110 =
            // 690.
            positionAndSize = new Rect(camera.pixelWidth - (positionAndSize.xMin + positionAndSize.width), positionAndSize.yMin, positionAndSize.width, positionAndSize.height);
        }
        if (onCenterX)
        {
            // pixelWidth is an int, so halving it uses integer division. A width of 801 gives 400.
            positionAndSize = new Rect((camera.pixelWidth / 2) + positionAndSize.xMin, positionAndSize.yMin, positionAndSize.width, positionAndSize.height);
        }
        if (onCenterY)
        {
            positionAndSize = new Rect(positionAndSize.xMin, (camera.pixelHeight / 2) + positionAndSize.yMin, positionAndSize.width, positionAndSize.height);
        }

        return positionAndSize;
    }
		/// <summary>
	/// Changes the material include childrens.
	/// </summary>
	/// <param name='myGameObject'>
	/// My game object.
	/// </param>
	/// <param name='myMaterial'>
	/// My material.
	/// </param>
	public static void ChangeMaterialIncludeChildrens(GameObject myGameObject, Material myMaterial)
	{
        int childCount = 0;
        childCount = myGameObject.transform.childCount;
		LineRenderer lR=myGameObject.GetComponent(typeof(LineRenderer)) as LineRenderer;
		VisorException visorException=myGameObject.GetComponent(typeof(VisorException)) as VisorException;
        // Particle emitters, line renderers and VisorException objects keep their materials. Their
        // children still get the new one.
        if (myGameObject.renderer&& !myGameObject.particleEmitter && !lR && !visorException){
            myGameObject.renderer.material = myMaterial;
        }
        while (childCount > 0) {
            childCount--;
            ChangeMaterialIncludeChildrens(myGameObject.transform.GetChild(childCount).gameObject,myMaterial);
        }
    }	
	
	
	/// <summary>
	/// Activates the game objects run time.
	/// </summary>
	/// <param name='myGameObject'>
	/// My game object.
	/// </param>
	/// <param name='active'>
	/// Active.
	/// </param>
	public static void ActiveGameObjectsRunTime(GameObject myGameObject, bool active) {
        int childCount = 0;
        childCount = myGameObject.transform.childCount;
        // Every node is set explicitly, not just the root.
        myGameObject.active = active;
        while (childCount > 0) {
            childCount--;
            ActiveGameObjectsRunTime(myGameObject.transform.GetChild(childCount).gameObject, active);
        }
    }
	
	/// <summary>
	/// Activates the game objects run time.
	/// </summary>
	/// <param name='myGameObject'>
	/// My game object.
	/// </param>
	/// <param name='active'>
	/// Active.
	/// </param>
	/// <param name='myExceptionGO'>
	/// My exception g o.
	/// </param>
	public static void ActiveGameObjectsRunTime(GameObject myGameObject, bool active,GameObject myExceptionGO) {
        int childCount = 0;
        childCount = myGameObject.transform.childCount;
        // The excepted object and its entire subtree are left untouched.
        if (myGameObject != myExceptionGO) {
            myGameObject.active = active;
            while (childCount > 0) {
                childCount--;
                ActiveGameObjectsRunTime(myGameObject.transform.GetChild(childCount).gameObject, active, myExceptionGO);
            }
        }
    }

    /// <summary>
    /// Activates the halo game objects.
    /// </summary>
    /// <param name='myGameObject'>
    /// My game object.
    /// </param>
    /// <param name='active'>
    /// Active.
    /// </param>
    public static void ActiveHaloGameObjects(GameObject myGameObject, bool active) {
        int childCount = 0;
        childCount = myGameObject.transform.childCount;
		  		
		// Fetched by name, since the halo component has no public type to use with
		// GetComponent<T>.
		Behaviour halo = myGameObject.GetComponent("Halo") as Behaviour;
        if (halo){
            halo.enabled = active;
        }
        while (childCount > 0) {
            childCount--;
            ActiveHaloGameObjects(myGameObject.transform.GetChild(childCount).gameObject, active);
        }
    }
	
	/// <summary>
	/// Currents the level of the valid.
	/// </summary>
	/// <returns>
	/// The level of the valid.
	/// </returns>
	/// <param name='levelName'>
	/// Level name.
	/// </param>
	public static int CurrentLevel (string levelName)
	{
		int levelToUnlock=0;
	//LEVELS
		if (string.Compare (levelName,"level_01")==0) {
			levelToUnlock=1;
		}
		if (string.Compare (levelName,"level_02")==0) {
			levelToUnlock=2;
		}
		if (string.Compare (levelName,"level_03")==0) {
			levelToUnlock=3;
		}
		if (string.Compare (levelName,"level_04")==0) {
			levelToUnlock=4;
		}
		if (string.Compare (levelName,"level_05")==0) {
			levelToUnlock=5;
		}
		if (string.Compare (levelName,"level_06")==0) {
			levelToUnlock=6;
		}
		if (string.Compare (levelName,"level_07")==0) {
			levelToUnlock=7;
		}
//LEVELS LOADING IN
		if (string.Compare (levelName,"level_01_loadingIn")==0) {
			levelToUnlock=1;
		}
		if (string.Compare (levelName,"level_02_loadingIn")==0) {
			levelToUnlock=2;
		}
		if (string.Compare (levelName,"level_03_loadingIn")==0) {
			levelToUnlock=3;
		}
		if (string.Compare (levelName,"level_04_loadingIn")==0) {
			levelToUnlock=4;
		}
		if (string.Compare (levelName,"level_05_loadingIn")==0) {
			levelToUnlock=5;
		}
		if (string.Compare (levelName,"level_06_loadingIn")==0) {
			levelToUnlock=6;
		}
		if (string.Compare (levelName,"level_07_loadingIn")==0) {
			levelToUnlock=7;
		}		
		return levelToUnlock;
	}
	/// <summary>
	/// Currents the cinematic level.
	/// </summary>
	/// <returns>
	/// The cinematic level.
	/// </returns>
	/// <param name='levelName'>
	/// Level name.
	/// </param>
	public static int CurrentCinematicLevel (string levelName)
	{
		int levelToUnlock=0;
		// Entrar la cinematica
		if (string.Compare (levelName,"level_01_cinematic")==0) {
			levelToUnlock=1;
		}
		if (string.Compare (levelName,"level_02_cinematic")==0) {
			levelToUnlock=2;
		}
		if (string.Compare (levelName,"level_03_cinematic")==0) {
			levelToUnlock=3;
		}
		if (string.Compare (levelName,"level_04_cinematic")==0) {
			levelToUnlock=4;
		}
		if (string.Compare (levelName,"level_05_cinematic")==0) {
			levelToUnlock=5;
		}
		if (string.Compare (levelName,"level_06_cinematic")==0) {
			levelToUnlock=6;
		}
		if (string.Compare (levelName,"level_07_cinematic")==0) {
			levelToUnlock=7;
		}
		
		return levelToUnlock;
	}
}
