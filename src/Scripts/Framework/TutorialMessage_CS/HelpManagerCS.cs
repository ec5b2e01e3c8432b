/*
 * Sides an instruction arrow can point from, numbered one and two.
 */
using UnityEngine;

public enum instructionDirection { Left =1, Right= 2}
