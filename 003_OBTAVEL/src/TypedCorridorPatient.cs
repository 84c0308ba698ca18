/*
 * Exposes a patient type set in the Inspector, read-only from code.
 */
using UnityEngine;

public class TypedCorridorPatient : MonoBehaviour {

	[SerializeField] private Corridor.ObstaclePatientType _patientType;
	public Corridor.ObstaclePatientType PatientType{get {return _patientType;}}
}
