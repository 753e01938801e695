/*
 * Shared enums and delegate types used across the game scripts. Every enum member has an explicit
 * number, so reordering members keeps any stored integer values the same. dKEvents is the
 * signature that VisorControl.dVisor uses with KK_Events names.
 */
using UnityEngine;

public enum AspectRatio {
	
	a4_3 = 0,
	a16_10 = 1,
	a16_9 = 2,
	a5_4 = 3
	
}

public enum AvatarDisplayed {
	
	mike = 0,
	bill = 1,
	oregano = 2
	
}

public enum BlendMode {
	
	Copy = 0,
	Multiply = 1,
	MultiplyDouble = 2,
	Add = 3,
	AddSmoooth = 4,
	Blend = 5
	
}

/// <summary>
/// Here normal is 1, as in the visorSelected codes, while VisorController.NORMAL is 0.
/// </summary>
public enum FogVisor {
	
	microscopic = 0,
	normal = 1,
	energy = 2,
	molecules = 3
	
}

public enum SelbevelLanguage {
	
	none = 0,
	es_CL = 1,
	en_US = 2,
	mp_CL = 3,
	xx_X4 = 4,
	xx_X5 = 5,
	xx_X6 = 6,
	xx_X7 = 7,
	xx_X8 = 8,
	xx_X9 = 9,
	xx_10 = 10
	
}

public delegate void OnEndCallback();

public enum SkyBoxVisor {
	
	microscopic = 0,
	normal = 1,
	energy = 2,
	molecules = 3
	
}

/// <summary>
/// Matches VisorControl.dVisor, which is called with one of the KK_Events strings.
/// </summary>
public delegate void dKEvents(string input);

public delegate void dLogicGame(string input);

public enum eEndPointsMode {
	
	AUTO = 0,
	AUTOCLOSED = 1,
	EXPLICIT = 2
	
}

public enum eMenu {
	
	MAIN_MENU = 0,
	PLAY = 1,
	OPTIONS = 2,
	TOPTEN = 3,
	CREDITS = 4,
	MANUAL = 5
	
}

public enum eMenuInGameScreen {
	
	Main = 0,
	Video = 1,
	Sound = 2,
	Language = 3
	
}

public enum eOrganelleType {
	
	BICAPA = 0,
	TRICAPA = 1
	
}

public enum eOrientationMode {
	
	NODE = 0,
	TANGENT = 1
	
}

public enum eWrapMode {
	
	ONCE = 0,
	LOOP = 1
	
}
