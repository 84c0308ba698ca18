/*
 * Class-only marker attribute with no data, one per class and not inherited by subclasses.
 */
using System;
using UnityEngine;

namespace OBTAVEL.SceneManagement
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class InitializeSceneOfferAttribute : Attribute { }
}
