/*
 * Eight figure kinds; values follow position, so Five is 3, not 5.
 */
using UnityEngine;

public enum DaltonismFigureeType
{
	One,
	Two,
	Three,
	Five,
	Nine,
	Circle,
	Triangle,
	Cube,
}
