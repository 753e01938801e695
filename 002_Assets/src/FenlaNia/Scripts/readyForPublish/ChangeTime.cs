/*
 * Keypad plus raises Time.timeScale by one per press, from 1 up to 20; keypad minus resets it to
 * 1.
 */
using UnityEngine;

public class ChangeTime : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
        if (Time.timeScale >= 1 && Time.timeScale < 20 && Input.GetKeyDown(KeyCode.KeypadPlus))
        {
            Time.timeScale++;
        }

        if (Input.GetKeyDown(KeyCode.KeypadMinus))
        {
            Time.timeScale = 1f;
        }
	}
}
