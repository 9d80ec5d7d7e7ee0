using System.Linq;
using Example;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts the program afresh, as a new launch with no saved settings, and drives it
    /// with the start's own commands.
    /// </summary>
    public abstract class GameTest
    {
        protected GameTest()
        {
            PlayerPrefs.DeleteAll();
            Timer.timer = 180;
            SlimeCount.count = 0;
            UnityEngine.Random.InitState(3);
            Program.Boot();
        }

        protected static void Run(params string[] lines)
        {
            foreach (string line in lines) Program.Run(line);
        }

        protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

        protected static string Text(string name) => Find<UnityEngine.UI.Text>(name).text;

        /// <summary>
        /// Starts a game from the menu, past the first launch's slow loading, and runs its first
        /// frame.
        /// </summary>
        protected static Player ToGame()
        {
            Run("wait 0.04");
            PlayerPrefs.SetInt("StartsCount", 2);
            Run("click Start");
            for (int second = 0; !GameObject.Find("Player") && second < 100; second++) Run("wait 1");
            Run("wait 0.04");
            return Find<Player>("Player");
        }

        protected static SlimeManager Pool() => Find<SlimeManager>("Manager");

        /// <summary>
        /// Sets a slime or donut handed out by the pool down at that point, as a spawn point does.
        /// </summary>
        protected static GameObject Place(GameObject item, float x, float y, float z)
        {
            item.transform.position = new Vector3(x, y, z);
            item.SetActive(true);
            return item;
        }

        protected static void Tap(GameObject item)
        {
            Vector3 point = Find<Camera>("Camera").WorldToScreenPoint(item.transform.position);
            Run(System.FormattableString.Invariant($"tap {point.x} {point.y}"));
        }

        protected static int Active<T>() where T : Component => Object.FindObjectsOfType<T>().Length;
    }
}
