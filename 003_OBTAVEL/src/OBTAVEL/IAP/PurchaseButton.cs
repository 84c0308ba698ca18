/*
 * Shows or hides the button for one product and starts that product's purchase on click. Start
 * subscribes to the billing success and cancel events, and OnDestroy unsubscribes. Visibility only
 * changes for consumable products: success hides the button, cancel shows it again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace OBTAVEL.IAP
{
   [DisallowMultipleComponent]
   [AddComponentMenu("UI/OBTAVEL/Purchase Button")]
   public class PurchaseButton : PointerClickBase
   {
      public Products product = Products.SKU_ADMOB;

      void Start()
      {
         BillingManagerBase.OnPurchaseSucceded += OnPurchaseSucceded;
         BillingManagerBase.OnPurchaseCanceled += OnPurchaseCancelled;

         // Outside the editor and mobile builds this stays false, so a consumable product's button
         // is hidden there.
         bool isPrice = false;
         if (Application.isEditor || Application.isMobilePlatform)
            isPrice = !BillingManager.IsProductPurchased(product);

         EnableButton( BillingManager.GetProperty( product ), isPrice );
      }

      void OnDestroy()
      {
         BillingManagerBase.OnPurchaseSucceded -= OnPurchaseSucceded;
         BillingManagerBase.OnPurchaseCanceled -= OnPurchaseCancelled;
      }

      void OnPurchaseSucceded( ProductProperties prop )
      {
         EnableButton( prop, false );
      }

      void OnPurchaseCancelled( ProductProperties prop )
      {
         EnableButton( prop, true );
      }

      void EnableButton( ProductProperties prop, bool enable )
      {
         // Matches by the enum name as text. For a product that is not consumable, or an event for
         // another product, nothing changes.
         if (prop.product == product.ToString() && prop.type == ProductType.Consumable)
            gameObject.SetActive( enable );
      }

      public override void Click( PointerEventData eventData = null )
      {
         // On other platforms a click does nothing.
         if (Application.isEditor || Application.isMobilePlatform)
            BillingManagerBase.Purchase( product.ToString() );
      }
	}
}
