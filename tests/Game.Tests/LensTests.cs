using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Game.Tests
{
    public class LensTests
    {
        static object Get(object target, string field)
        {
            for (var t = target.GetType(); ; t = t.BaseType)
            {
                var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null)
                    return f.GetValue(target);
            }
        }

        static dynamic Find(PlayerSession run, string name)
        {
            return ((IEnumerable<dynamic>)run.Static("UnityEngine.EngineLoop", "LiveObjects")).First(o => o.name == name);
        }

        /// <summary>The lens group, whose target is the lens the patient asks for.</summary>
        static object Lenses(PlayerSession run)
        {
            var controller = Find(run, "LenseChoiseController").GetComponent(run.Type("LenseChoiseController"));
            return ((System.Collections.IList)Get(Get(controller, "_glassesChosingSequence"), "_sequenceGroups"))[1];
        }

        /// <summary>The test's own successful purchase, as the store would report it.</summary>
        static void Buy(PlayerSession run, string sku)
        {
            var provider = run.Type("OBTAVEL.IAP.UnityIAPProvider");
            var store = provider.GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            dynamic products = run.Type("UnityEngine.Purchasing.IStoreController").GetProperty("products").GetValue(store);
            var args = Activator.CreateInstance(run.Type("UnityEngine.Purchasing.PurchaseEventArgs"), (object)products.WithID(sku));
            provider.GetMethod("ProcessPurchase").Invoke(Activator.CreateInstance(provider), new[] { args });
        }

        [Fact]
        public void FromTheMenuAFrameThenTheAskedLensEndInOculistCabinet()
        {
            using var run = PlayerSession.Start("MainMenu");
            run.Do("wait 1");
            run.Do("click ChooseLens");
            run.Do("wait 2");
            Assert.Contains("  Dog (", run.Do("scene"));
            run.Do("tap MaleDefault");
            run.Do("wait 4");
            var asked = (string)((dynamic)((System.Collections.IList)Get(Lenses(run), "_targetEnvironments"))[0]).name;
            Assert.Contains("[sound] hp-2", run.Do("tap " + (asked == "BlueLense" ? "GreenLense" : "BlueLense")) + run.Do("wait 3"));
            Assert.Null(run.Var("CabinetState"));
            run.Do("tap " + asked);
            for (int frame = 0; frame < 180 && !run.Do("wait 0.03").Contains("[scene] OculistCabinet"); frame++) { }
            Assert.Contains("[scene] OculistCabinet", run.Output);
            Assert.Equal("MaleDefault", run.Var("GlassRim").ToString());
            Assert.Equal(asked == "BlueLense" ? "RGBA(0, 0, 255, 255)" : "RGBA(0, 255, 0, 255)", run.Var("LenseColor").ToString());
            Assert.Equal("Final", run.Var("CabinetState"));
        }

        [Fact]
        public void ALockedItemOpensTheBuyPanelIsAnsweredUnpaidAndStaysLocked()
        {
            using var run = PlayerSession.Start("ChooiceContactLenses");
            run.Do("wait 2");
            Assert.Equal("", run.Do("tap Paid2"));
            run.Do("tap Paid1");
            Assert.True(Find(run, "BuyPanel").activeSelf);
            Assert.Contains("OnPurchaseFailed: FAIL. Product: 'glasses'", run.Do("click Buy"));
            Assert.Contains("Fader cannot be clicked", run.Do("click Fader"));
            run.Do("wait 0.5");
            run.Do("click Fader");
            Assert.False(Find(run, "BuyPanel").activeSelf);
            Assert.True(Find(run, "Paid1Lock").activeSelf);
            Assert.Null(run.Var("GlassRim"));
            Assert.DoesNotContain("BillingManager:Product", run.Do("prefs"));
        }

        [Fact]
        public void TheAskedLensIsNeverALockedOne()
        {
            using var run = PlayerSession.Start("ChooiceContactLenses");
            run.Do("wait 1");
            var group = Lenses(run);
            var pick = group.GetType().GetMethod("SetTargetEnvironment", BindingFlags.Instance | BindingFlags.NonPublic);
            var asked = Enumerable.Range(0, 40).Select(_ => (string)((dynamic)pick.Invoke(group, null)).name).Distinct().OrderBy(n => n);
            Assert.Equal(new[] { "BlueLense", "GreenLense" }, asked);
        }

        [Fact]
        public void APurchaseUnlocksAtOnceAndTheBoughtEyeDraggedOnLeadsToCyberneticEye()
        {
            using var run = PlayerSession.Start("ChooiceContactLenses");
            Find(run, "UIController").GetComponent(run.Type("DifficultyController")).difficulty = 2;
            run.Do("wait 2");
            Buy(run, "glasses");
            Assert.False(Find(run, "Paid1Lock").activeSelf);
            Assert.False(Find(run, "Paid2Blocker").activeSelf);
            run.Do("drag Paid2 2 0.5");
            Assert.Equal("Paid2", run.Var("GlassRim").ToString());
            run.Do("wait 4");
            Buy(run, "cyber_lens");
            Assert.False(Find(run, "CyberneticEyeLock").activeSelf);
            run.Do("drag CyberneticEye 2 0.5");
            Assert.Contains("[sound] hp-44", run.Do("wait 5"));
            Assert.Contains("[scene] CyberneticEye", run.Output);
            Assert.Equal("CyberneticEye", run.Var("GlassRim").ToString());
            Assert.DoesNotContain("Exception", run.Output);
        }

        [Fact]
        public void TheOlderLensChoiceTakesOnlyALensDraggedOntoThePatientAndEndsWithTheAskedOne()
        {
            using var run = new PlayerSession();
            run.Type("Player.SceneSetups").GetField("OldLensChoice").SetValue(null, true);
            run.Start("ChooiceContactLenses");
            Find(run, "UIController").GetComponent(run.Type("DifficultyController")).difficulty = 2;
            run.Do("wait 1");
            string asked = (string)Get(run.Static("GlassController", "instance"), "nameGlass");
            run.Do("tap " + asked);
            run.Do("wait 1");
            string away = run.Do("drag " + asked + " -4 4") + run.Do("wait 1");
            Assert.Contains("[sound] knopka", away);
            Assert.DoesNotContain("ZvykZaleta", away);
            Assert.Contains("[scene] OculistCabinet", run.Do("drag " + asked + " 2 0") + run.Do("wait 5"));
            Assert.Equal("Final", run.Var("CabinetState"));
        }
    }
}
