/*
 * Holds a public int counter and a public ten-element int array.
 */
using UnityEngine;

public class VirusKilleds : MonoBehaviour
{
		public int virusKilled;
		public int[] virusTypeKilled = new int[10];
}
