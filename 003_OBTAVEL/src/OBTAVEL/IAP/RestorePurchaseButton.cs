/*
 * A button that asks the billing manager to restore purchases. Awake keeps it only on the iPhone
 * player; on any other platform it deactivates the object and skips the base Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace OBTAVEL.IAP
{
	[DisallowMultipleComponent]
	[AddComponentMenu("UI/OBTAVEL/Restore iOS Purchase Button")]
	public class RestorePurchaseButton : PointerClickBase {
		
		protected void Awake()
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				base.Awake ();
			} else {
				this.gameObject.SetActive (false);
			}
		}

        public override void Click( PointerEventData eventData = null )
		{
			BillingManagerBase.RestoreProducts ();
		}
	}
}
