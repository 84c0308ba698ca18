using System;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Атрибут для выпадающего списка названий продуктов в инспекторе
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public class PurchaseProductAttribute : PropertyAttribute
    {
        /// <summary>
        /// Marker with no arguments; the inspector drawer supplies the product list.
        /// </summary>
        public PurchaseProductAttribute() { /*у класса нет параметров*/ }
    }
}
