using UnityEngine;
using System;
using UnityEngine.Purchasing;
#if UNITY_ANDROID
using UnityEngine.Purchasing.Security;
#endif

namespace OBTAVEL.IAP
{
	public class BillingManager : BillingManagerBase
	{
		public static ProductProperties GetProperty(Products product)
		{
			return GetPropertyByName(product.ToString());
		}

		public static ProductType GetProductType(Products prod)	{ return GetProperty(prod).type; }
		
		public static string GetProductSku(Products prod)
		{ return GetProperty(prod).sku; }
		
		public static Products GetProduct(string sku_alias)
		{ return Utils.ToEnum<Products>(GetPropertyBySku(sku_alias).product, Products.Empty); }

		/**
	     * @brief Start purchase of the product.
	     * @param product value from enum Products
	     */
		public static new void Purchase(Products product)
		{
			Purchase(product.ToString());
		}
		
		/**
	     * @brief For subscription purchase.
	     * A wrapper for Purchase
	     * @param product value from enum Products
	     */
		[Obsolete("Use Purchase(Products product) instead.")]
		public static new void PurchaseSubscription(Products product)
		{
			Purchase(product);
		}

		/**
	     * @brief Check for purchsed goods
	     * @return Status of purchased product.
	     */
		public static bool IsProductPurchased(Products prod)
		{
			return IsProductPurchased(prod.ToString());
		}
	}
}
