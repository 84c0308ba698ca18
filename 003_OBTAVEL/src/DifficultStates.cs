/*
 * Three states; values follow position, so two is 1 and five is 2.
 */
using UnityEngine;

public enum DifficultStates
{
	none,
	two,
	five,
}
