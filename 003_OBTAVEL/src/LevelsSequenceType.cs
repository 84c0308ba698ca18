/*
 * Three level sequence patterns; EverySecondLevelPaid is zero and thus the default.
 */
using UnityEngine;
using OBTAVEL;


public enum LevelsSequenceType
{
	EverySecondLevelPaid,
	EveryThirdLevelPaid,
	AllLevelsPaid,
}
