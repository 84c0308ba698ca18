/*
 * Five patient animal kinds; Cat is zero and the default.
 */
using UnityEngine;

public enum PatientType{
	Cat,
	Dog,
	Fox,
	Jiraffe,
	Racoon,
}
