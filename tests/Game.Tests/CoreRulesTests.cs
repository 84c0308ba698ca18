/*
 * Unit checks for small shared helpers: turning a version string into a number, deciding from a
 * stored PlayerPrefs time whether a span has passed, parsing enums without regard to case, and
 * choosing which external link is visible. Each test calls the static helpers directly, without a
 * game session. The time test writes PlayerPrefs keys and does not remove them.
 */
using System;
using System.Collections.Generic;
using OBTAVEL;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CoreRulesTests
    {
        /// <summary>
        /// The expected values keep the digits in order, so "1.0.12" becomes 1012. A string with no
        /// digits, whether empty or "beta", maps to 1.
        /// </summary>
        [Theory]
        [InlineData("1.0.12", 1012u)]
        [InlineData("", 1u)]
        [InlineData("beta", 1u)]
        public void VersionNumberIsTheDigitsOrOne(string version, uint expected)
        {
            Assert.Equal(expected, ConstSettings.GetVersionNumber(version));
        }

        [Fact]
        public void HasTimePassedReadsTheStoredTimeOrFallsBack()
        {
            // A key that was never written counts as passed by default. The third argument is the
            // answer used for a missing value and also for one that cannot be parsed, as the
            // "corrupt" key shows.
            Assert.True(Utils.HasTimePassed("never stored", 1));
            Assert.False(Utils.HasTimePassed("never stored", 1, false));
            PlayerPrefs.SetString("corrupt", "yesterday");
            Assert.False(Utils.HasTimePassed("corrupt", 1, false));
            // The stored form is DateTime.ToBinary written as a decimal string. Two days back
            // counts as passed for a one-day span, but not for a three-day span.
            PlayerPrefs.SetString("two days ago", DateTime.Now.AddDays(-2).ToBinary().ToString());
            Assert.True(Utils.HasTimePassed("two days ago", 1));
            Assert.False(Utils.HasTimePassed("two days ago", 3));
        }

        [Fact]
        public void ToEnumIgnoresCaseAndFallsBack()
        {
            Assert.Equal(StartScene.Cabinet, "cabinet".ToEnum(StartScene.WaitingRoom));
            Assert.Equal(StartScene.WaitingRoom, "Lobby".ToEnum(StartScene.WaitingRoom));
        }

        /// <summary>
        /// Test view that records the last value passed to Show.
        /// </summary>
        sealed class Link : IExternalLinkView
        {
            public bool IsStatic { get; set; }
            public bool Visible;
            public void Show(bool visible) { Visible = visible; }
        }

        [Fact]
        public void TheNewestNonStaticLinkIsShownElseTheNewestStaticOne()
        {
            // The two static links are added before and after the non-static one, so the rule is
            // checked in both directions.
            Link first = new Link { IsStatic = true }, moving = new Link(), last = new Link { IsStatic = true };
            var seen = new List<bool>();
            ExternalLinksManager.OnExternalLinksVisible += seen.Add;
            first.AddLink();
            moving.AddLink();
            last.AddLink();
            // The non-static link wins even though a static one was added after it.
            Assert.Equal(new[] { false, true, false }, new[] { first.Visible, moving.Visible, last.Visible });
            moving.DeleteLink();
            // Once the non-static link is gone, the newest static link (last) is shown and first
            // stays hidden.
            Assert.Equal(new[] { false, true }, new[] { first.Visible, last.Visible });
            first.DeleteLink();
            last.DeleteLink();
            // The event fired once for each add and each delete: true for the three adds and the
            // first two deletes, and false once no link remains.
            Assert.Equal(new[] { true, true, true, true, true, false }, seen.ToArray());
        }
    }
}
