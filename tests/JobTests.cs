using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>
    /// One test for each job the game sets out to do, from the start.
    /// </summary>
    public class JobTests : GameTest
    {
        [Fact]
        public void StartUpHandsTheActivityToTheAdSdkAndKeepsItsManager()
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            Run("wait 0.04", "click Start", "wait 0.04");
            Console.SetOut(console);

            Assert.Contains("AndroidJavaClass ru.system7a.sdk.MobileAdsSdk.init(com.unity3d.player.UnityPlayer.currentActivity)", output.ToString());
            Assert.NotNull(GameObject.Find("LoadBar"));
            Assert.NotNull(GameObject.Find("AdsManager"));
        }

        [Fact]
        public void MainMenuCountsStartsSeedsVolumeAndKeepsOneMusicPlayer()
        {
            Run("wait 0.04");
            AudioSource music = Find<AudioSource>("MusicPlayer");
            Assert.Equal(1, PlayerPrefs.GetInt("StartsCount"));
            Assert.Equal(0.33f, PlayerPrefs.GetFloat("MusicVolume"));
            Assert.True(music.isPlaying);

            ToGame();
            Run("click Pause", "click Menu", "wait 0.1");

            Assert.Equal(3, PlayerPrefs.GetInt("StartsCount"));
            Assert.Same(music, Object.FindObjectsOfType<AudioSource>().Single());
            Assert.Equal(0.33f, music.volume);
        }

        [Fact]
        public void MusicSliderSetsAndSavesTheVolume()
        {
            Run("wait 0.04", "click Options", "wait 3", "drag MusicLevel 5000 0");

            Assert.Equal(1f, Find<AudioSource>("MusicPlayer").volume);
            Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVolume"));
        }

        [Fact]
        public void OptionsButtonSlidesThePanelAndAClickOutsideShutsIt()
        {
            Run("wait 0.04", "click Options", "wait 3");
            Menu_1 menu = Find<Menu_1>("Background");
            Assert.True(menu.optionsEnabled);
            Assert.Equal(-320f, menu.optionPanel.rectTransform.anchoredPosition.x);

            Run("click Options", "wait 3");
            Assert.False(menu.optionsEnabled);
            Assert.Equal(320f, menu.optionPanel.rectTransform.anchoredPosition.x);

            Run("click Options", "wait 3", "click OptionPanel", "wait 3");
            Assert.True(menu.optionsEnabled);
            Run("click Logo", "wait 3");
            Assert.False(menu.optionsEnabled);
        }

        [Fact]
        public void ScreenChangeLaysOutTheMenuAndTheLoadingScreen()
        {
            Run("wait 0.04", "screen 1280 720", "wait 0.04");
            Assert.Equal(new Vector2(320, 120), Find<RectTransform>("Start").sizeDelta);

            Run("click Start", "wait 0.04", "screen 800 600", "wait 0.04");
            Assert.Equal(new Vector2(640, 75), Find<RectTransform>("LoadBar").sizeDelta);
        }

        [Fact]
        public void StartLoadsSlowlyOnTheFirstLaunchThenOpensTheGame()
        {
            Run("wait 0.04", "click Start", "wait 0.04", "wait 4");
            Assert.Equal(5f, Find<Slider>("LoadBar").value);

            Run("wait 90");
            Assert.NotNull(GameObject.Find("Player"));
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void LoadingNoticeButtonQuits()
        {
            Run("wait 0.04", "click Start", "wait 0.04", "click CheckConnection");

            Assert.True(Program.quit);
            Assert.False(GameObject.Find("CheckConnection"));
        }

        [Fact]
        public void QuitButtonQuits()
        {
            Run("wait 0.04", "click Quit");

            Assert.True(Program.quit);
        }

        [Fact]
        public void SticksWalkTurnAndLook()
        {
            Player player = ToGame();
            Run("drag MoveStick 300 450", "wait 1", "up MoveStick");
            Assert.Equal(3f, player.transform.position.z, 1);

            Run("drag LookStick 1770 300", "wait 0.5", "up LookStick");
            Assert.True(player.transform.forward.x > 0.5f);

            Run("drag LookStick 1620 150", "wait 0.1", "up LookStick");
            Assert.Equal(30f, Find<Transform>("Camera").localEulerAngles.x, 1);
        }

        [Fact]
        public void TapCatchesSlimesDonutsAndFruits()
        {
            Player player = ToGame();
            GameObject slime = Place(Pool().getSlime(), 0, 0.5f, 6);
            GameObject donut = Place(Pool().getDonut(), 2, 0.25f, 6);
            GameObject fruit = GameObject.Find("Fruit");

            Tap(slime);
            Assert.False(player.isMove);
            Run("wait 1");
            Tap(donut);
            Run("wait 1");
            // Another finger holds the movement stick while this one taps the fruit.
            Vector2 point = Find<Camera>("Camera").WorldToScreenPoint(fruit.transform.position);
            Host.Frame(Program.FrameTime, new Touch { position = new Vector2(300, 300), tapCount = 1 }, new Touch { position = point, tapCount = 1 });
            Run("wait 1");

            Assert.Equal(new[] { "1", "1", "1" }, new[] { Text("SlimesText"), Text("DonutsText"), Text("FruitsText") });
            Assert.False(slime.activeSelf || donut.activeSelf || fruit.activeSelf);
            Assert.True(player.isMove);
        }

        [Fact]
        public void DoubleTapThrowsOneFruitASecondAndASlimeEatsIt()
        {
            ToGame();
            Fruit[] fruits = Object.FindObjectsOfType<Fruit>();
            Tap(fruits[0].gameObject);
            Run("wait 1");
            Tap(fruits[1].gameObject);
            Run("wait 1", "drag LookStick 1620 150", "wait 0.1", "up LookStick");
            GameObject slime = Place(Pool().getSlime(), 0, 0.5f, 3.5f);

            Run("tap2 960 540", "tap2 960 540");
            Assert.Equal("1", Text("FruitsText"));
            Run("wait 1.5");

            Assert.False(fruits[1]);
            Assert.Equal(5, Active<Donut>());
            Assert.True(slime.activeSelf);
            Run("tap2 960 540", "wait 0.04");
            Assert.Equal("0", Text("FruitsText"));
        }

        [Fact]
        public void SpawnPointsReleaseSlimesThatHopTurnAndDropDonuts()
        {
            ToGame();
            Run("wait 5");
            Slime[] slimes = Object.FindObjectsOfType<Slime>();
            Assert.Equal(3, SlimeCount.count);
            Assert.Equal(new[] { 14f, -14f, -14f }, slimes.Select(s => s.transform.position.z));
            Quaternion turn = slimes[0].transform.rotation;

            Run("wait 1");
            Assert.NotEqual(turn, slimes[0].transform.rotation);
            Assert.NotEqual(0f, slimes[0].transform.position.x);

            // No more slimes are released, so that the player is not shot dead first.
            SlimeCount.count = 20;
            Run("wait 50");
            Assert.Contains(Object.FindObjectsOfType<Donut>(), d => !d.isCatch);
        }

        [Fact]
        public void WalkingIntoADonutCountsItAndCatchingTheDangerSlimeEndsTheGame()
        {
            Player player = ToGame();
            GameObject donut = Place(Pool().getDonut(), 0, 0.25f, 1.5f);
            Run("drag MoveStick 300 450", "wait 0.5", "up MoveStick", "wait 0.04");
            Assert.Equal(1, player.cn);
            Assert.False(donut.activeSelf);

            GameObject danger = Enumerable.Range(0, 150).Select(i => Pool().getSlime()).First(s => s.name == "DangerModel(Clone)");
            Tap(Place(danger, 0, 0.5f, 6));
            Run("wait 1");

            Assert.Equal(0f, player.health.fillAmount);
            Assert.True(GameObject.Find("Dead") && GameObject.Find("EndPanel"));
            Assert.Equal(0f, Time.timeScale);
        }

        [Fact]
        public void RoundEndsAtZeroWithTheScoreAndTheBestScoreSaved()
        {
            Player player = ToGame();
            Assert.Equal("2:59", Text("Clock"));
            player.number = 14;
            player.cn = 3;
            Timer.timer = 1;
            Run("wait 1.1");

            Assert.Equal("0:00", Text("Clock"));
            Assert.Equal(new[] { "14", "3", "5", "5" }, new[] { "CopySlime", "CopyDonuts", "Result", "Record" }.Select(Text));
            Assert.Equal(5, PlayerPrefs.GetInt("record"));
        }

        [Fact]
        public void PauseHelpPagesRestartAndMenuThenANewGame()
        {
            Player player = ToGame();
            Run("click Pause", "wait 0.04");
            Assert.Equal(0f, Time.timeScale);
            Assert.False(GameObject.Find("Message"));
            Run("click Help", "click Next");
            Assert.NotNull(GameObject.Find("SecondHelpPanel"));
            Run("click Back");
            Assert.NotNull(GameObject.Find("HelpPanel"));
            Run("click Close", "click Continue");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(GameObject.Find("PausePanel"));

            Run("click Pause", "click Restart", "wait 0.1");
            Assert.False(player);
            Assert.Equal(1f, Time.timeScale);

            Run("wait 10", "click Pause", "click Menu", "wait 0.1");
            Assert.NotNull(GameObject.Find("Background"));
            ToGame();
            Assert.Equal("2:59", Text("Clock"));
            Run("wait 5");
            Assert.Equal(3, SlimeCount.count);
        }
    }
}
