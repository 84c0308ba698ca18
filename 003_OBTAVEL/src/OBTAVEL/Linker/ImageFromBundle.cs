/*
 * Declares a plain class holding a single LinkerWarning field, with an empty component-menu path.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using OBTAVEL;

namespace OBTAVEL.Linker
{
    [AddComponentMenu("")]
    public class ImageFromBundle
    {
        public LinkerWarning lm;
    }
}
