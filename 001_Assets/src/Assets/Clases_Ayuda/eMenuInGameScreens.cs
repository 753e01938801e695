/*
 * Declares four in-game menu screens, numbered 0 to 3 starting from Main.
 */
using UnityEngine;

public enum eMenuInGameScreen
{
	Main = 0,
	Video,
	Sound,
	Language
}
