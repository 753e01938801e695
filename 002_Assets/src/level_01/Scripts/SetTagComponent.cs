/*
 * Attaches the MyTagName component, by type name, to collider-bearing objects in the hierarchies
 * of a fixed set of scene objects found by name in Start. Names not found are skipped. tagsAdded
 * becomes true only after all found hierarchies have been walked.
 */
using UnityEngine;

public class SetTagComponent : MonoBehaviour {
	
	GameObject cell;
	GameObject nanobot1;
	GameObject nanobot2;
	GameObject nanobot3;
	GameObject atpGroup;
	GameObject glucosaGroup;
	GameObject commandCenter;
	GameObject bacteria1;
	GameObject virus1;
	
	GameObject hDeCarbonoGroup;
	GameObject lipidoGroup;
	GameObject proteinaGroup;
	GameObject ribosomaGroup;
	
	GameObject cellVesiculas;
	GameObject cellMicrotubulos;
	
	public bool tagsAdded=false;
	
	void Start () 
	{
		// GameObject.Find returns null for names that are absent or belong to inactive objects,
		// and the checks below skip those.
		cell = GameObject.Find("Cell");
		nanobot1 = GameObject.Find("Nanobot_1");
		nanobot2 = GameObject.Find("Nanobot_2");
		nanobot3 = GameObject.Find("Nanobot_3");
		atpGroup = GameObject.Find("ATPGroup_GO");
		glucosaGroup = GameObject.Find("GlucosaGroup_GO");
		commandCenter = GameObject.Find("CommandCenter");
		bacteria1 = GameObject.Find("Bacteria_1");
		virus1 = GameObject.Find("Virus_1");
		
		hDeCarbonoGroup = GameObject.Find("HDeCarbonoGroup_GO");
		lipidoGroup = GameObject.Find("LipidoGroup_GO");
		proteinaGroup = GameObject.Find("ProteinaGroup_GO");
		ribosomaGroup = GameObject.Find("RibosomaGroup_GO");
		
		cellVesiculas = GameObject.Find("CellVesiculas");
		cellMicrotubulos = GameObject.Find("CellMicrotubulos");
		
		if(cell){
			AddTagComponent(cell, "MyTagName");
		}
		if(nanobot1){
			AddTagComponent(nanobot1, "MyTagName");
		}
		if(nanobot2){
			AddTagComponent(nanobot2, "MyTagName");
		}
		if(nanobot3){
			AddTagComponent(nanobot3, "MyTagName");
		}
		if(atpGroup){
			AddTagComponent(atpGroup, "MyTagName");
		}
		if(glucosaGroup){
			AddTagComponent(glucosaGroup, "MyTagName");
		}
		if(commandCenter){
			AddTagComponent(commandCenter, "MyTagName");
		}
		if(bacteria1){
			AddTagComponent(bacteria1, "MyTagName");
		}
		if(virus1){
			AddTagComponent(virus1, "MyTagName");
		}
		if(hDeCarbonoGroup){
			AddTagComponent(hDeCarbonoGroup, "MyTagName");
		}
		if(lipidoGroup){
			AddTagComponent(lipidoGroup, "MyTagName");
		}
		if(proteinaGroup){
			AddTagComponent(proteinaGroup, "MyTagName");
		}
		if(ribosomaGroup){
			AddTagComponent(ribosomaGroup, "MyTagName");
		}
		
		if(cellVesiculas){
			AddTagComponent(cellVesiculas, "MyTagName");
		}
		if(cellMicrotubulos){
			AddTagComponent(cellMicrotubulos, "MyTagName");
		}
		
		tagsAdded=true;
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Walks depth-first: the object itself is tested, then each child is walked the same way, from
	/// the last index down to 0.
	/// </summary>
	void AddTagComponent(GameObject myGameObject, string component)
	{
		int total_childen=0;
		total_childen = myGameObject.transform.childCount;
		
		// The name and layer exclusions only keep this object itself from getting the component;
		// its children are still visited, so a collider under a "pivot" still gets one.
		// NameToLayer returns -1 for an unknown layer name.
		if(myGameObject.collider && myGameObject.name != "pivot" && myGameObject.layer != LayerMask.NameToLayer("ATP")){
			myGameObject.AddComponent(component);
		}
		while(total_childen > 0)
		{
			total_childen --;
			AddTagComponent(myGameObject.transform.GetChild(total_childen).gameObject, component);
		}
	}
}
