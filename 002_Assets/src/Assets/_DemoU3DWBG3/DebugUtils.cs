/*
 * Coroutine helpers that, once passed to StartCoroutine, draw a debug line every frame without
 * end. The second one re-reads both transforms each frame, so its line follows the objects.
 */
using UnityEngine;
using System.Collections;

public class DebugUtils {
	
	// Metodos de Depuracion
	public static IEnumerator DebugLineDraw(Vector3 init, Vector3 final, Color color)
    {
        while (true)
        {
            yield return 0;
            Debug.DrawLine(init, final, color);           
        }
    }
	// Metodos de Depuracion
	public static IEnumerator DinamicDebugLineDraw(GameObject init,GameObject final, Color color)
    {
        while (true)
        {
            yield return 0;
            Debug.DrawLine(init.transform.position, final.transform.position, color);           
        }
    }
}
