using UnityEngine;

public class AddRealNames : MonoBehaviour
{
		//se usa para escribir los nombres reales de las partes del cuerpo.
		private string[] cellRealNames = {"Nucleo","Aparato de Golgi",
				"Retículo Endoplasmático Liso","Retículo Endoplasmático Rugoso",
				"Mitocondria","Lisosoma","","Cromosoma X","Microtúbulo","Citoesqueleto"};
		//se usa para ingresar el texto de la variable con la que se le pone el nombre a la parte del cuerpo por escena
		private string[] cellDevNames = {"nucleo","golgi",
				"r_liso_","rugoso","mitocondria","lisosoma","membrana","cromosomax","tubes","microtubulo"};
		//se usa para generar el nombre real
		public string realName;

		void Start ()
		{
		//se comparan los primeros 5 caracteres del nombre del objeto con las letras que se le ingresaron al codigo, si son iguales
		//se genera el realName
		for(int i = 0; i < cellDevNames.Length; i++)
		{
			// Only the first five characters are compared, ignoring case. A later match overwrites
			// an earlier one, and no match leaves realName as it was.
			if(string.Compare(gameObject.name,0,cellDevNames[i],0,5,true)==0)
			{
				realName = cellRealNames [i];
			}
		}
		// The component disables itself after one pass; realName keeps its value.
		this.enabled = false;
		}
}
