/*
 * Product keys; Empty is zero, so an unset Products value holds Empty.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;

namespace OBTAVEL.IAP
{
    public enum Products
    {
        Empty,

        SKU_ADMOB,

        SKU_CYBER_LENS,

        SKU_GLASSES,


    }
}
