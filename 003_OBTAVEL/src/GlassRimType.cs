/*
 * Seven rim kinds; Empty is last (6), not the default zero.
 */
using UnityEngine;

public enum GlassRimType
{
	MaleDefault,
	FemaleDefault,
	Paid1,
	Paid2,
	Paid3,
    CyberneticEye,
    Empty,
}
