/*
 * Three values; Wheelchair is zero, so it is the default.
 */
using UnityEngine;

public enum ObsType
{
	Wheelchair,
	WithNurse,
	Crutch,
}
