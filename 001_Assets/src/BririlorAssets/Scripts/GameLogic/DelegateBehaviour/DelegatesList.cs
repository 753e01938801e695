using UnityEngine;

/// <summary>
/// Signature shared by the HandlerEvent methods, which take the event name as a string.
/// </summary>
public class DelegatesList 
{
	//delegates for logic level
	public delegate void DelegateLogicLevel( string eventInput);
}
