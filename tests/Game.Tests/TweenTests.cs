using DG.Tweening;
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
            EngineLoop.Run(0.1f);
            Assert.Equal(Vector3.one, button.transform.localScale);
        }

        [Fact]
        public void TweensEndExactlyAfterTheirDelayAndDuration()
        {
            var t = new GameObject("Moved").transform;
            int completed = 0;
            t.DOMoveX(3f, 1f).SetDelay(0.5f).SetEase(Ease.OutBack).OnComplete(() => completed++);
            EngineLoop.Run(0.5f);
            Assert.Equal(0f, t.position.x);
            EngineLoop.Run(29 / 30f);
            Assert.NotEqual(3f, t.position.x);
            EngineLoop.Run(1 / 30f);
            Assert.Equal(3f, t.position.x);
            EngineLoop.Run(1f);
            Assert.Equal(1, completed);
        }

        [Fact]
        public void EndlessYoyoReturnsAndOnlyEndsWhenKilled()
        {
            var t = new GameObject("Pulsing").transform;
            bool completed = false;
            var pulse = t.DOScale(2f, 0.5f).SetLoops(-1, LoopType.Yoyo).OnComplete(() => completed = true);
            EngineLoop.Run(1f);
            Assert.True(t.localScale == Vector3.one);
            EngineLoop.Run(10.5f);
            Assert.True(t.localScale == Vector3.one * 2f);
            Assert.True(pulse.IsActive() && !completed);
            pulse.Kill(true);
            Assert.True(completed);
            Assert.False(pulse.IsActive());
        }

        [Fact]
        public void DOKillStopsEveryTweenOfItsTarget()
        {
            var t = new GameObject("Killed").transform;
            var other = new GameObject("Kept").transform;
            t.DOMoveX(5f, 1f);
            t.DOScale(3f, 1f);
            other.DOMoveY(1f, 1f);
            EngineLoop.Run(0.5f);
            Assert.Equal(2, t.DOKill());
            var x = t.position.x;
            EngineLoop.Run(1f);
            Assert.Equal(x, t.position.x);
            Assert.Equal(1f, other.position.y);
        }

        [Fact]
        public void UnscaledTweensRunWhileTimeStandsStill()
        {
            var scaled = new GameObject("Scaled").transform;
            var unscaled = new GameObject("Unscaled").transform;
            scaled.DOMoveX(1f, 0.5f);
            unscaled.DOMoveX(1f, 0.5f).SetUpdate(true);
            Time.timeScale = 0f;
            try
            {
                EngineLoop.Run(1f);
            }
            finally
            {
                Time.timeScale = 1f;
            }
            Assert.Equal(0f, scaled.position.x);
            Assert.Equal(1f, unscaled.position.x);
        }
    }
}
