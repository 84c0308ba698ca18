/*
 * Four swipe directions plus None, which is last (4), not zero.
 */
using UnityEngine;

public enum SwipeStates
{
	Up,
	Down,
	Left,
	Right,
	None,
}
