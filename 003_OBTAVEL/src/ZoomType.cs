/*
 * Two zoom directions; In is zero and Out is one.
 */
using UnityEngine;

public enum ZoomType
{
	In,
	Out,
}
