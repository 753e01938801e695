/*
 * Holds a static array of seven level-completion flags, all initially false.
 */
using UnityEngine;

public class LevelsFinished {	
    public static bool[] LEVEL_FINISHED = new bool[7];
}
