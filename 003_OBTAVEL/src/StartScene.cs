/*
 * Two start choices; WaitingRoom is zero and Cabinet is one.
 */
using UnityEngine;

public enum StartScene
{
	WaitingRoom,
	Cabinet,
}
