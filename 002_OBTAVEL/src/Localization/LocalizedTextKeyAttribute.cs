/*
 * Field-only Unity PropertyAttribute marker with no data, one per field and not inherited.
 */
using System;
using UnityEngine;

namespace OBTAVEL.Localization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
	public class LocalizedTextKeyAttribute : PropertyAttribute { }
}
