/*
 * Declares language codes with explicit values 0 to 10, where none is 0.
 */
using UnityEngine;

public enum SelbevelLanguage
{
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
