/*
 * Builds the twelve vertices of an origin-centred icosahedron for each scale in proportionsCapas,
 * stores each set as one layer in capas, then clones the SphereNode object at every vertex.
 */
using UnityEngine;
using System.Collections;

public class IcosaedroVertex : MonoBehaviour 
{
	public float[] proportionsCapas;
	
	private ArrayList capas = new ArrayList();
	float coordA; // coordenada base, el elemento más chiquito
	float coordB;
	
	// Use this for initialization
	void Start() 
	{
		for (int capa = 0; capa < proportionsCapas.Length; capa++)
		{
			coordA = 1 * proportionsCapas[capa];
			// coordB is the golden ratio (about 1.618) times the layer's scale, so a scale of 2
			// gives coordA 2 and coordB about 3.236.
			coordB = (1 + Mathf.Sqrt(5)) / 2;
			coordB *= proportionsCapas[capa];
			
			// estaba generando un ERROR con los List<Vector3>. 
			ArrayList vertex = new ArrayList();
			// The points are the cyclic permutations of (0, ±coordA, ±coordB) over the three axes.
			vertex.Add(new Vector3(0, coordA, coordB));
			vertex.Add(new Vector3(0, -coordA, -coordB));
			vertex.Add(new Vector3(0, coordA, -coordB));
			vertex.Add(new Vector3(0, -coordA, coordB));
			vertex.Add(new Vector3(coordA, coordB, 0));
			vertex.Add(new Vector3(-coordA, -coordB, 0));
			vertex.Add(new Vector3(coordA, -coordB, 0));
			vertex.Add(new Vector3(-coordA, coordB, 0));
			vertex.Add(new Vector3(coordB, 0, coordA));
			vertex.Add(new Vector3(-coordB, 0, -coordA));
			vertex.Add(new Vector3(coordB, 0, -coordA));
			vertex.Add(new Vector3(-coordB, 0, coordA));

			capas.Add(vertex);
		}
		// Runs after every layer is filled.
		TestFunction01();
	}

	
	// Lo pone en las posición a nivel capa.
	void TestFunction01()
	{
		GameObject sphere = GameObject.Find("SphereNode");
		foreach (ArrayList vertex in capas)
		{
			foreach (Vector3 vertices in vertex)
			{
				GameObject go = Instantiate(sphere, vertices, sphere.transform.rotation) as GameObject;
				// The clone's world position is kept when parenting.
				go.transform.parent = this.gameObject.transform;
			}
		}
	}
}
