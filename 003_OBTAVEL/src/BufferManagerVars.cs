/*
 * Enumerates eleven keys; Scores is zero and LenseColor is ten.
 */
using UnityEngine;

public enum BufferManagerVars
{
	Scores,
	HighScore,
	PatientType,
	CabinetState,
	Animal,
	Cabitet,
	CariedPatientsCount,
	IsFirstRunning,
	StartScene,
    GlassRim,
    LenseColor,
}
