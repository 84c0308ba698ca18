/*
 * Exposes OBTAVEL.SmartAspectRatio under this namespace without adding any members.
 */
using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL.Linker
{
	[AddComponentMenu("")]
	public class SmartAspectRatio : OBTAVEL.SmartAspectRatio
	{
	}
}
