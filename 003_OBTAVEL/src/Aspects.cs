/*
 * Enumerates five aspect options; free is zero, so it is the default.
 */
using UnityEngine;

public enum Aspects
{
	free,
	wide,
	iPad,
	t1610,
	other,
}
