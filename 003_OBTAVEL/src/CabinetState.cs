using UnityEngine;

/// <summary>
/// Where the patient's visit to the cabinet stands, stored by name in BufferManagerVars.CabinetState:
/// Start before a mini-game, Final after it.
/// </summary>
public enum CabinetState
{
	Start,
	Final,
}
