using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules the jobs rest on, where a fault could hide.
    /// </summary>
    public class RuleTests : GameTest
    {
        [Fact]
        public void BestScoreIsKeptUnlessBeaten()
        {
            PlayerPrefs.SetInt("reset", 1);
            PlayerPrefs.SetInt("record", 9);
            Player player = ToGame();
            player.number = 14;
            player.cn = 3;
            Timer.timer = 0;
            Run("wait 0.04");
            // A result of 5 does not beat the stored 9, so the record stays.
            Assert.Equal(new[] { "5", "9" }, new[] { Text("Result"), Text("Record") });

            Run("click Restart", "wait 0.1");
            // Restart builds a new Player, so the reference taken before it is stale and must be
            // fetched again.
            player = Find<Player>("Player");
            player.cn = 10;
            Timer.timer = 0;
            Run("wait 0.04");
            Assert.Equal(new[] { "10", "10" }, new[] { Text("Result"), Text("Record") });
            Assert.Equal(10, PlayerPrefs.GetInt("record"));
        }

        [Fact]
        public void ClockShowsMinutesAndSecondsWithALeadingZero()
        {
            ToGame();
            Timer.timer = 65.5f;
            Run("wait 0.04");
            Assert.Equal("1:05", Text("Clock"));
            Timer.timer = 70.5f;
            Run("wait 0.04");
            Assert.Equal("1:10", Text("Clock"));
            // Half a second left still shows 0:00 but must not end the game.
            Timer.timer = 0.5f;
            Run("wait 0.04");
            Assert.Equal("0:00", Text("Clock"));
            Assert.Null(GameObject.Find("EndPanel"));
        }

        [Fact]
        public void PoolHandsOutDonutsTakesOneBackAndLoadsPastItsEnd()
        {
            ToGame();
            SlimeManager pool = Pool();
            GameObject[] donuts = Enumerable.Range(0, 150).Select(i => pool.getDonut()).ToArray();
            Assert.Equal(150, donuts.Distinct().Count());
            Assert.All(donuts, d => Assert.False(d.activeSelf));

            pool.backToList(donuts[3]);
            Assert.Same(donuts[3], pool.getDonut());
            // The 150 handed out empty the pool, so this one is a new clone rather than a reuse.
            GameObject extra = pool.getDonut();
            Assert.DoesNotContain(extra, donuts);
            Assert.Equal("Donuts(Clone)", extra.name);
            pool.backToList(extra);
            Assert.Same(extra, pool.getDonut());
        }

        [Fact]
        public void OptionsPanelStartsNoSecondSlideWhileOneRuns()
        {
            // The second click lands mid-slide and must be ignored, leaving the panel open at
            // -320.
            Run("wait 0.04", "click Options", "wait 0.5", "click Options", "wait 3");

            Menu_1 menu = Find<Menu_1>("Background");
            Assert.True(menu.optionsEnabled);
            Assert.Equal(-320f, menu.optionPanel.rectTransform.anchoredPosition.x);
        }

        [Fact]
        public void BulletPassesThroughSlimesAndCostsALife()
        {
            Player player = ToGame();
            Place(Pool().getSlime(), 0, 0.5f, 3);
            Place(Pool().getSlime(), 0, 0.5f, 6);
            Run("wait 0.04");
            Assert.Equal(2, Object.FindObjectsOfType<Bullet>().Length);

            Run("wait 1");
            Assert.Empty(Object.FindObjectsOfType<Bullet>());
            // Two hits leave 0.6 of the bar, so each hit costs 0.2 and five hits empty it.
            Assert.Equal(0.6f, player.health.fillAmount, 3);
            Assert.Null(GameObject.Find("EndPanel"));

            // The fifth hit takes the last life and ends the game.
            Place(Pool().getSlime(), 3, 0.5f, 0);
            Place(Pool().getSlime(), -3, 0.5f, 0);
            Place(Pool().getSlime(), 0, 0.5f, -3);
            Run("wait 1");
            Assert.NotNull(GameObject.Find("EndPanel"));
        }

        [Fact]
        public void PauseIsRefusedAfterTheGameHasEnded()
        {
            ToGame();
            // A timer of zero ends the game before Pause is clicked.
            Timer.timer = 0;
            Run("wait 0.04", "click Pause");

            Assert.Null(GameObject.Find("PausePanel"));
        }
    }
}
