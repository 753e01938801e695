/*
 * Declares five enums, each starting at zero. FogVisor and SkyBoxVisor share the same four member
 * names.
 */
using UnityEngine;

public enum AvatarDisplayed
{
	mike = 0,
	bill,
	oregano
}

public enum BlendMode
{
	Copy = 0,
	Multiply,
	MultiplyDouble,
	Add,
	AddSmoooth,
	Blend
}

public enum FogVisor   
{
	microscopic = 0,
	normal,
	energy,
	molecules
}

public enum SkyBoxVisor
{
	microscopic = 0,
	normal,
	energy,
	molecules
}

public enum VisorController   
{
	NORMAL = 0,
	GRAY,
	ENERGY,
	MOLECULE
}
