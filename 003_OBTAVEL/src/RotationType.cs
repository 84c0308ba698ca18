/*
 * Two rotation directions; ClockWise is zero and therefore the default.
 */
using UnityEngine;

public enum RotationType
{
	ClockWise,
	CounterClockWise,
}
