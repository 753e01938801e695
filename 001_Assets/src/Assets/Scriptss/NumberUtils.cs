/*
 * Declares the class NumberUtils with no members at all.
 */
using UnityEngine;

public class NumberUtils
{
	
}
