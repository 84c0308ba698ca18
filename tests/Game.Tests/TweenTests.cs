/*
 * Builds a button from scratch, clicks it and runs two 0.1-second engine steps. It checks the
 * squashed scale after the first step and the restored scale after the second.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class TweenTests
    {
        [Fact]
        public void AButtonSquashesAndItsOnCompleteRestoresIt()
        {
            var button = new GameObject("Symbol", typeof(RectTransform), typeof(Image), typeof(Button)).AddComponent<ButtonSymbol>();
            button.InitButton();
            button.GetComponent<Button>().onClick.Invoke();
            EngineLoop.Run(0.1f);
            Assert.Equal(new Vector3(1.5f, 0.5f, 0f), button.transform.localScale);
            // The second step must reach the tween's end, where OnComplete puts the scale back to
            // one.
            EngineLoop.Run(0.1f);
            Assert.Equal(Vector3.one, button.transform.localScale);
        }
    }
}
