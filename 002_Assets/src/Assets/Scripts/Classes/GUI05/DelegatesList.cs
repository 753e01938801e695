/*
 * Declares an empty class with no members, data or behavior.
 */
using UnityEngine;

public class DelegatesList {
}
