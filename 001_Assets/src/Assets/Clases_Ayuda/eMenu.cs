/*
 * Declares six menu identifiers, with MAIN_MENU as 0 and the rest following in order.
 */
using UnityEngine;

public enum eMenu
{
	MAIN_MENU = 0,
	PLAY,
	OPTIONS,
	TOPTEN,
	CREDITS,
	MANUAL
}
