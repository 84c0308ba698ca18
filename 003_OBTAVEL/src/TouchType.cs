/*
 * Two touch kinds; Tap is zero and so the default.
 */
using UnityEngine;

public enum TouchType
{
	Tap,
	Drag,
}
