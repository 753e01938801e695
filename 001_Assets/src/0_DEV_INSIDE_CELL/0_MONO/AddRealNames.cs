/*
 * At start, matches the object's name against each dev name on its first five characters, ignoring
 * case, stores the real name at that index, then disables itself.
 */
using Bidimensional;
using UnityEngine;
using Stealth;
using System;


public class AddRealNames : MonoBehaviour {
	public string realName;

	private string[] cellRealNames= {
		"Nucleo",
		"Aparato de Golgi",
		"Retículo Endoplasmático Liso",
		"Retículo Endoplasmático Rugoso",
		"Mitocondria",
		"Lisosoma",
		"",
		"Cromosoma X",
		"Microtúbulo",
		"Citoesqueleto"
	};
	private string[] cellDevNames= {
		"nucleo",
		"golgi",
		"r_liso_",
		"rugoso",
		"mitocondria",
		"lisosoma",
		"membrana",
		"cromosomax",
		"tubes",
		"microtubulo"
	};
	void Start () {
		for (int i=0; i<cellDevNames.Length; i++) {
			// A later match overwrites an earlier one, and no match leaves realName as it was.
			if (String.Compare(this.name, 0, cellDevNames[i], 0, 5, true) == 0) {
				realName = cellRealNames[i];
			}
		}

		this.enabled = false;
	}
}
