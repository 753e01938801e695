/*
 * Declares dLogicGame, a delegate type taking one string and returning nothing.
 */
using UnityEngine;

public delegate void dLogicGame (string input);
