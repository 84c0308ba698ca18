/*
 * Two orientation values; Horizontal is zero and therefore the default.
 */
using UnityEngine;

public enum CiberneticSightOrientation
{
	Horizontal,
	Vertical,
}
