/*
 * Loading screen: plays a clip on an existing AudioSource, sizes the bar and label to the screen,
 * and pulses the label. A coroutine fills the bar and then loads build index 3. The first launch,
 * as counted by Menu_1 in StartsCount, takes the slower fill path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadGameScene : MonoBehaviour
{
    public Text loadingText;
    public Slider loadBar;
    [Range(0.001f, 0.01f)]
    public float animSpeed;
    public AudioClip clip;
    public Image checkConnection;
    private bool scaleUp;
    private AudioSource audioSource;

    void Start()
    {
        checkConnection.gameObject.SetActive(false);
        // Takes whichever AudioSource is found first; Menu_1 keeps its music player alive across
        // scene loads, so this can be that player.
        audioSource = FindObjectOfType(typeof(AudioSource)) as AudioSource;
        audioSource.clip = clip;
        audioSource.Play();
        ResizeUI();
        loadBar.value = 0;
        if (PlayerPrefs.GetInt("StartsCount") == 1)
        { 
            StartCoroutine(LoadProgress());
        }
        else
        {
            StartCoroutine(LoadProgressSecond());
        }
       
    }

    private void OnEnable()
    {
        UIResizer.UIResize += ResizeUI;
    }
    private void OnDisable()
    {
        UIResizer.UIResize -= ResizeUI;
    }

    private void Update()
    {
        // The label grows until scale 1.2, then shrinks until it drops below 1, then grows again.
        // scaleUp starts false, so the label shrinks first. At animSpeed 0.005 one half-cycle
        // takes about 40 frames.
        if (scaleUp && loadingText.rectTransform.localScale.x < 1.2f)
        {
            loadingText.rectTransform.localScale += new Vector3(animSpeed, animSpeed, 0);
        }
        else
        {
            scaleUp = false;
            loadingText.rectTransform.localScale -= new Vector3(animSpeed, animSpeed, 0);
            if (loadingText.rectTransform.localScale.x < 1)
            {
                scaleUp = true;
            }
        }
       
    }

    public void ResizeUI()
    {
        // At 1920x1080 the bar is 1536x135 and sits 135 above its anchor; Screen.height / 8 is
        // integer division.
        loadBar.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width-(Screen.width*0.2f), Screen.height / 8);
        loadBar.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, Screen.height / 8);
        loadingText.rectTransform.sizeDelta = new Vector2(Screen.width / 4, Screen.height / 8);
        // With centered pivots this lines up the label's right edge with the bar's right edge, 1.2
        // label heights above the bar. At 1920x1080, x = 768 - 240 = 528 and y = 135 + 162 = 297.
        loadingText.rectTransform.anchoredPosition = new Vector2(loadBar.GetComponent<RectTransform>().anchoredPosition.x+ loadBar.GetComponent<RectTransform>().sizeDelta.x / 2 - loadingText.rectTransform.sizeDelta.x / 2, loadBar.GetComponent<RectTransform>().anchoredPosition.y + loadingText.rectTransform.sizeDelta.y * 1.2f);
    }

    IEnumerator LoadProgress()
    {
        loadBar.value += 5f;
        // First one 5-point step and a 5 s wait, then 5-point steps with whole-second waits of 0
        // to 4, since the int Random.Range excludes its maximum. Realtime waits ignore
        // Time.timeScale.
        yield return new WaitForSecondsRealtime(5.0f);
        while (loadBar.value < 100)
        {
            loadBar.value += 5f;
            yield return new WaitForSecondsRealtime(Random.Range(0, 5));
        }

        SceneManager.LoadScene(3);
    }
    IEnumerator LoadProgressSecond()
    {
        while (loadBar.value < 100)
        {
            // Each step adds 0 to 9 and then waits 0 or 1 second.
            loadBar.value += Random.Range(0, 10);
            yield return new WaitForSecondsRealtime(Random.Range(0, 2));
        }

        SceneManager.LoadScene(3);
    }
    public void DisableCheckConnect()
    {
        checkConnection.gameObject.SetActive(false);
        Application.Quit();
    }
}
