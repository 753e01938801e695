/*
 * For each scale in proportionsCapas, Start builds the twelve vertices of a regular icosahedron
 * centred on the origin and stores each set as one ArrayList in capas. It then clones the scene
 * object named SphereNode at every stored vertex and parents each clone to this object.
 */
using UnityEngine;
using System.Collections;

public class IcosaedroVertex : MonoBehaviour {
	
	// Gets
	public float[] proportionsCapas;
	private ArrayList capas = new ArrayList();
	
	private float coordA;
	private float coordB;
	
	private void Start () {
		for(int i=0; i<proportionsCapas.Length; i++){
			coordA = 1f*proportionsCapas[i];
			// The golden ratio, about 1.618. A scale of 2 gives coordA 2 and coordB about 3.236.
			coordB = ((1+Mathf.Sqrt(5))/2);
			coordB = coordB*proportionsCapas[i];
			ArrayList tempParent = new ArrayList();
			// Cyclic permutations of (0, ±a, ±b) give the 12 icosahedron vertices.
			tempParent.Add(new Vector3( 0,coordA , coordB));
			tempParent.Add(new Vector3( 0,-coordA, -coordB));
			tempParent.Add(new Vector3( 0,coordA , -coordB));
			tempParent.Add(new Vector3( 0,-coordA, coordB));
			tempParent.Add(new Vector3( coordA,coordB , 0));
			tempParent.Add(new Vector3( -coordA, -coordB, 0));
			tempParent.Add(new Vector3( coordA,-coordB , 0));
			tempParent.Add(new Vector3( -coordA, coordB, 0));
			tempParent.Add(new Vector3( coordB,0 , coordA));
			tempParent.Add(new Vector3( -coordB,0 , -coordA));
			tempParent.Add(new Vector3( coordB, 0, -coordA));
			tempParent.Add(new Vector3( -coordB, 0, coordA));
			capas.Add(tempParent);
		}
		TestFunction01();
	}
	
	private void TestFunction01(){
		GameObject SphereTest = GameObject.Find("SphereNode");
		foreach(ArrayList capa in capas){
			foreach(Vector3 point in capa){				
				// The point is a world position. Setting the parent afterwards keeps that world
				// position, so the layers are centred on the world origin, not on this object.
				GameObject newSphere = Instantiate(SphereTest,point,SphereTest.transform.rotation)as GameObject;
				newSphere.transform.parent = gameObject.transform;
			}
		}
	}
	
}
