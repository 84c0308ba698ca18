/*
 * Checks the in-app purchase layer in two ways. One test drives a PlayerSession with no store
 * available and reads its billing log. The others call BillingManager directly, after the static
 * constructor has set up the store provider, and use test providers that record what they are
 * asked. Providers are accepted by priority through TryInit, purchases go through ProcessPurchase
 * and raise static events, and handlers are removed after each action.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using OBTAVEL.IAP;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    public class BillingTests
    {
        [Fact]
        public void ABuyClickIsAnsweredUnpaidAndARestoreFindsNothing()
        {
            using var run = new PlayerSession();
            run.Setting("billing_manager_debug", true);
            run.Start("Nowhere");
            var billing = run.Type("OBTAVEL.IAP.BillingManagerBase");
            var answers = new List<string>();
            billing.GetEvent("OnPurchaseFailure").AddEventHandler(null, (Action)(() => answers.Add("failed")));
            billing.GetEvent("OnResultProductsRestore").AddEventHandler(null, (Action<bool>)(found => answers.Add("restored " + found)));
            // Creates a GameObject carrying the given script type from the session's own types and
            // returns that component, so it can be clicked by name or called directly.
            Func<string, Type, dynamic> make = (name, script) => ((dynamic)Activator.CreateInstance(run.Type("UnityEngine.GameObject"), name, new[] { script })).GetComponent(script);
            dynamic buy = make("Buy", run.Type("OBTAVEL.IAP.PurchaseButton")), restore = make("Restore", run.Type("OBTAVEL.IAP.RestorePurchaseButton"));
            buy.product = (dynamic)Enum.Parse(run.Type("OBTAVEL.IAP.Products"), "SKU_CYBER_LENS");

            // The product is registered as NonConsumable. With no store, a buy click fails with
            // PurchasingUnavailable and the restore button reports itself inactive, but a direct
            // Click still raises the restore event with false; nothing is stored in prefs.
            Assert.Contains("Adding product cyber_lens as NonConsumable", run.Output);
            Assert.Contains("OnPurchaseFailed: FAIL. Product: 'cyber_lens', PurchaseFailureReason: PurchasingUnavailable", run.Do("click Buy"));
            Assert.Contains("Restore is inactive", run.Do("click Restore"));
            restore.Click(null);
            Assert.Equal(new[] { "failed", "restored False" }, answers);
            Assert.Equal(false, run.Static("OBTAVEL.IAP.BillingManagerBase", "IsProductPurchased", "SKU_CYBER_LENS"));
            Assert.DoesNotContain("BillingManager:Product", run.Do("prefs"));
        }

        /// <summary>
        /// Test provider whose priority is given per instance; it records each SKU it is asked to
        /// buy and each restore, showing which provider was selected.
        /// </summary>
        sealed class Provider : IAPProviderBase
        {
            readonly byte level;
            public readonly List<string> asked = new List<string>();

            public Provider(byte level) { this.level = level; }

            public override byte priority { get { return level; } }

            public override void OnPreparationPurchase(ProductProperties prop) { asked.Add(prop.sku); }

            public override void OnPreparationProductsRestore() { asked.Add("restore"); }

            /// <summary>
            /// Exposes the base class's TryInit, whose result tells whether this provider was
            /// accepted.
            /// </summary>
            public bool Init() { return TryInit(this); }
        }

        /// <summary>The store comes up as at start-up, before the tests' own providers.</summary>
        static BillingTests() { UnityIAPProvider.InitProvider(); }

        [Fact]
        public void OnlyATestsOwnPurchaseSetsTheFlagAndAdsGoOffForAnAdsProduct()
        {
            // Reads the private static store controller to build real purchase events for products
            // it knows.
            var store = (IStoreController)typeof(UnityIAPProvider).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var bought = new List<string>();
            var ads = new List<bool>();
            PurchaseCallback onBought = prop => bought.Add(prop.product);
            Action<bool> onAds = ads.Add;
            BillingManagerBase.OnPurchaseSucceded += onBought;
            BillingManagerBase.OnAdsEnabled += onAds;
            Assert.False(BillingManager.IsProductPurchased(Products.SKU_ADMOB));
            // Both purchases complete and raise OnPurchaseSucceded with their product names, but
            // OnAdsEnabled fires once, with false; afterwards both count as bought.
            foreach (var sku in new[] { "glasses", "admob" })
                Assert.Equal(PurchaseProcessingResult.Complete, new UnityIAPProvider().ProcessPurchase(new PurchaseEventArgs(store.products.WithID(sku))));
            BillingManagerBase.OnPurchaseSucceded -= onBought;
            BillingManagerBase.OnAdsEnabled -= onAds;
            Assert.True(BillingManager.IsProductPurchased(Products.SKU_ADMOB));
            Assert.True(BillingManager.IsSKUPurchased("glasses"));
            Assert.Equal(new[] { "SKU_GLASSES", "SKU_ADMOB" }, bought);
            Assert.Equal(new[] { false }, ads);
        }

        [Fact]
        public void ALowerPriorityProviderIsRefusedAndAnEqualOneReplacesIt()
        {
            // A provider is accepted when its priority is at least the current one's: 255 is
            // accepted, 254 refused, and an equal 255 replaces the first. Only that last provider
            // then receives the purchase and the restore.
            Provider first = new Provider(255), lower = new Provider(254), equal = new Provider(255);
            Assert.True(first.Init());
            Assert.False(lower.Init());
            Assert.True(equal.Init());
            BillingManager.Purchase(Products.SKU_CYBER_LENS);
            BillingManagerBase.RestoreProducts();
            Assert.Equal(new[] { "cyber_lens", "restore" }, equal.asked);
            Assert.Empty(first.asked);
            Assert.Empty(lower.asked);
        }

        [Fact]
        public void UnknownOrEmptyProductsFailBeforeTheProviderAndFallBackToTheEmptyProduct()
        {
            var only = new Provider(255);
            Assert.True(only.Init());
            int failed = 0;
            Action onFailed = () => failed++;
            BillingManagerBase.OnPurchaseFailure += onFailed;
            // Both calls raise OnPurchaseFailure without reaching the provider.
            BillingManagerBase.Purchase("SKU_UNKNOWN");
            BillingManager.Purchase(Products.Empty);
            BillingManagerBase.OnPurchaseFailure -= onFailed;
            Assert.Equal(2, failed);
            Assert.Empty(only.asked);
            // An unknown SKU maps to the empty product, while cyber_lens maps back to
            // SKU_CYBER_LENS.
            Assert.Equal(ProductProperties.empty_product_name, BillingManagerBase.GetPropertyBySku("unknown").product);
            Assert.Equal(Products.Empty, BillingManager.GetProduct("unknown"));
            Assert.Equal(Products.SKU_CYBER_LENS, BillingManager.GetProduct("cyber_lens"));
        }
    }
}
