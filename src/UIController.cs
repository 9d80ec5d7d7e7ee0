/*
 * Runs the in-game HUD: each frame it counts down the shared Timer.timer, shows it as minutes and
 * seconds, and calls EndGame once it reaches zero. EndGame shows the results panel, computes a
 * score and keeps the best one in PlayerPrefs, then freezes time. Pause, Continue, Restart and
 * toMenu switch Time.timeScale and panels, and the last two reset Timer.timer and SlimeCount.count
 * before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio; 

public class UIController : MonoBehaviour
{
    public GameObject panel;
    public Text text;
    Player player; 
    public GameObject pausePanel;
    public GameObject dead;
    public Text countSlime;
    public Text copySlime;
    public Text countDunuts;
    public Text copyDonuts;
    public Text result;
    public Text record;

    private SlimeManager manager;

    public GameObject commonPanel;
    public GameObject helpPanel;

    public GameObject secondHelpPanel;

    public GameObject message;
    private void Awake()
    {
        // Time.timeScale is global and stays at 0 after EndGame or Pause, so a reloaded scene
        // would start frozen without this.
        Time.timeScale = 1;
    }
    void Start()
    {
        player = GameObject.Find("Player").GetComponent<Player>();
        manager = GameObject.Find("Manager").GetComponent<SlimeManager>();
    }

    void Update()
    {
        Timer.timer -= Time.deltaTime;
        int t = Mathf.FloorToInt(Timer.timer);
        if (t > 0)
        {
            // t - t/60*60 is the seconds part by integer division; for t = 125 it gives 2 and 5,
            // so the zero pad shows "2:05".
            if (t - t/60 * 60 > 9)
            text.text = (t / 60).ToString() + ":" + (t - t/60*60).ToString();
            else
            text.text = (t / 60).ToString() + ":0" + (t - t/60*60).ToString();
        }
        else
        {
            text.text = "0:00";
        }

        // Update still runs while timeScale is 0, so EndGame is called again on every later frame.
        if (Timer.timer <= 0)
        {
            EndGame();

        }
    }

    public void EndGame()
    {
        // The "reset" flag makes the record start at 0 only once per device.
        if (PlayerPrefs.GetInt("reset") != 1) { 
            PlayerPrefs.SetInt("record", 0);
            PlayerPrefs.SetInt("reset", 1);
        }

        copySlime.text = player.number.ToString();
        copyDonuts.text = player.cn.ToString();
        panel.SetActive(true);
        int recordInt = PlayerPrefs.GetInt("record");
        // Integer division: number 23 and cn 4 give 23/5 + 4 = 8.
        int resultInt = player.number / 5 + player.cn;
        if (resultInt > recordInt)
        {
            recordInt = resultInt;
        }
        record.text = recordInt.ToString();
        result.text = resultInt.ToString();
        PlayerPrefs.SetInt("record", recordInt);

        Time.timeScale = 0;
    }

    public void Restart()
    {
        Timer.timer = 180;
        SlimeCount.count = 0;
        SceneManager.LoadScene("Scene");
    }

    public void Pause()
    {
        // Pause does nothing while time is already frozen, either by a pause or by EndGame.
        if(Time.timeScale == 1)
        {
            if (message)
            {
                Destroy(message);
            }
            Time.timeScale = 0;
            pausePanel.SetActive(true);
            
        }
    }

    public void Continue()
    {
        pausePanel.SetActive(false);
        dead.SetActive(false);
        Time.timeScale = 1;
    }
    public void toMenu()
    {
        Timer.timer = 180;
        SlimeCount.count = 0;
        SceneManager.LoadScene(1);
    }
    public void openHelp()
    {
        commonPanel.SetActive(false);
        helpPanel.SetActive(true);
    }

    public void openSecondHelpPanel()
    {
        secondHelpPanel.SetActive(true);
        helpPanel.SetActive(false);
    }

    public void backToFirstHelpPanel()
    {
        secondHelpPanel.SetActive(false);
        helpPanel.SetActive(true);
    }
    public void closeHelp()
    {
        commonPanel.SetActive(true);
        helpPanel.SetActive(false);
        secondHelpPanel.SetActive(false);
    }
}
