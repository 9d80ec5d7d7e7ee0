/*
 * Main menu: counts launches in PlayerPrefs and keeps a single music player alive across scenes,
 * tied to the volume slider. It lays out the buttons and an options panel from the screen size and
 * slides that panel in and out with coroutines. optionsEnabled is true only while the panel is
 * fully open. isWorked is true while a slide started from Options runs, and presses of Options do
 * nothing during that time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;


public class Menu_1 : MonoBehaviour, IPointerClickHandler
{
    public Button start;
    public Button options;
    public Button quit;
    public Image optionPanel; 
    public Image logo; 
    public Slider musicLevel;
    public Text volumeText;
    public Toggle graphic, blur, mute;
    public bool optionsEnabled=false;
    public bool isWorked = false;
    public AudioSource musicPlayer;


    private void OnEnable()
    {
        UIResizer.UIResize += ResizeUI;
    }
    private void OnDisable()
    {
        UIResizer.UIResize -= ResizeUI;
    }

    private void Start()
    {
        // GetInt returns 0 for a missing key, so the first launch stores 1; LoadGameScene reads
        // this count.
        PlayerPrefs.SetInt("StartsCount", PlayerPrefs.GetInt("StartsCount") + 1);
        if (PlayerPrefs.GetInt("StartsCount")==1)
        {
            // The default volume is written only on that first launch, so a later slider value
            // persists.
            PlayerPrefs.SetFloat("MusicVolume", 0.33f);
        }


        Debug.Log(PlayerPrefs.GetInt("StartsCount"));       

        AudioSource[] sources = FindObjectsOfType<AudioSource>();
        // A single source means this scene's player is the only music, so it is kept alive across
        // scene loads. A second source means a player kept from an earlier visit already exists.
        if (sources.Length == 1)
        {
            DontDestroyOnLoad(musicPlayer.gameObject);

            musicPlayer.volume = PlayerPrefs.GetFloat("MusicVolume");
            musicLevel.value = PlayerPrefs.GetFloat("MusicVolume");

            // Each slider change sets the live volume and also saves it, so later visits start at
            // that level.
            musicLevel.onValueChanged.AddListener(delegate {

                musicPlayer.volume = musicLevel.value;
                PlayerPrefs.SetFloat("MusicVolume", musicLevel.value);

            });
            if (!musicPlayer.isPlaying)
            {
                musicPlayer.Play();
            }
        }
        else {
            // FindObjectsOfType gives no ordering guarantee, so this scene's own player is the
            // one destroyed and the other one is kept.
            Destroy(musicPlayer.gameObject);
            // Destroy is deferred to the end of the frame, so this scene's player is still in
            // sources. With two sources, the other one becomes the player.
            musicPlayer=sources[0] == musicPlayer ? sources[1] : sources[0];
            musicPlayer.volume = PlayerPrefs.GetFloat("MusicVolume");
            musicLevel.value = PlayerPrefs.GetFloat("MusicVolume");
            
            musicLevel.onValueChanged.AddListener(delegate {

                musicPlayer.volume = musicLevel.value;
                PlayerPrefs.SetFloat("MusicVolume", musicLevel.value);

            });
            if (!musicPlayer.isPlaying)
            {
                musicPlayer.Play();
            }
        }
        ResizeUI();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Debug.Log(eventData.pointerCurrentRaycast.gameObject);
        // Fires when the options panel is open and the click landed outside it.
        if (!eventData.pointerCurrentRaycast.gameObject.Equals(optionPanel.gameObject) & optionsEnabled)
        {
            StartCoroutine(CloseOptions());
        }
    }
    /// <summary>
    /// Example at 1920x1080: the logo is 480x360 at (240, -180). The buttons are 480x180, with
    /// start at (240, 450), options at (240, 270) and quit at (240, 90), each one button height
    /// below the last.
    /// </summary>
    public void ResizeUI() {
        logo.rectTransform.sizeDelta = new Vector2(Screen.width / 4, Screen.height / 3f);
        logo.rectTransform.anchoredPosition = new Vector2(logo.rectTransform.sizeDelta.x / 2, -logo.rectTransform.sizeDelta.y / 2);
        start.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / 4, Screen.height / 6);
        // Options and quit copy start's size through the chained assignment.
        options.GetComponent<RectTransform>().sizeDelta=quit.GetComponent<RectTransform>().sizeDelta= start.GetComponent<RectTransform>().sizeDelta;
        start.GetComponent<RectTransform>().anchoredPosition= new Vector2(start.GetComponent<RectTransform>().sizeDelta.x / 2, Screen.height / 2- start.GetComponent<RectTransform>().sizeDelta.y / 2);
        options.GetComponent<RectTransform>().anchoredPosition = start.GetComponent<RectTransform>().anchoredPosition - new Vector2(0f, options.GetComponent<RectTransform>().sizeDelta.y);
        quit.GetComponent<RectTransform>().anchoredPosition = options.GetComponent<RectTransform>().anchoredPosition - new Vector2(0f, quit.GetComponent<RectTransform>().sizeDelta.y);

        optionPanel.rectTransform.sizeDelta = new Vector2(Screen.width / 3, Screen.height);
        // x = +width/2 is where CloseOptions stops, so resizing puts the panel in its closed
        // place; at 1920x1080 the panel is 640x1080 at x = 320.
        optionPanel.rectTransform.anchoredPosition = new Vector2(optionPanel.rectTransform.sizeDelta.x / 2, 0f);

        // The slider and the toggles are 80% of the panel's width. At 1920x1080 the slider is
        // 512x108 at y = 135, and the toggles sit at y = -135, -243 and -351.
        musicLevel.GetComponent<RectTransform>().sizeDelta = new Vector2(optionPanel.rectTransform.sizeDelta.x- optionPanel.rectTransform.sizeDelta.x*0.2f, optionPanel.rectTransform.sizeDelta.y / 10);
        musicLevel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, optionPanel.rectTransform.sizeDelta.y / 8);
        volumeText.rectTransform.sizeDelta = new Vector2(optionPanel.rectTransform.sizeDelta.x - optionPanel.rectTransform.sizeDelta.x * 0.2f, optionPanel.rectTransform.sizeDelta.y / 12);
        // Puts the label one label height plus half a slider height above the slider: 135 + 90 +
        // 54 = 279 at 1920x1080.
        volumeText.rectTransform.anchoredPosition = musicLevel.GetComponent<RectTransform>().anchoredPosition + new Vector2(0, volumeText.rectTransform.sizeDelta.y+ musicLevel.GetComponent<RectTransform>().sizeDelta.y / 2);

        graphic.GetComponent<RectTransform>().sizeDelta = new Vector2(optionPanel.rectTransform.sizeDelta.x - optionPanel.rectTransform.sizeDelta.x * 0.2f, optionPanel.rectTransform.sizeDelta.y / 10);
        graphic.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -optionPanel.rectTransform.sizeDelta.y/8);
        blur.GetComponent<RectTransform>().sizeDelta = new Vector2(optionPanel.rectTransform.sizeDelta.x - optionPanel.rectTransform.sizeDelta.x * 0.2f, optionPanel.rectTransform.sizeDelta.y / 10);
        blur.GetComponent<RectTransform>().anchoredPosition = graphic.GetComponent<RectTransform>().anchoredPosition - new Vector2(0,blur.GetComponent<RectTransform>().sizeDelta.y);
        mute.GetComponent<RectTransform>().sizeDelta = new Vector2(optionPanel.rectTransform.sizeDelta.x - optionPanel.rectTransform.sizeDelta.x * 0.2f, optionPanel.rectTransform.sizeDelta.y / 10);
        mute.GetComponent<RectTransform>().anchoredPosition = blur.GetComponent<RectTransform>().anchoredPosition - new Vector2(0, mute.GetComponent<RectTransform>().sizeDelta.y);

        Debug.Log("Resized Options");
       // Matches the closed place the panel was just moved to.
       optionsEnabled = false;
    }

    public void StartGame()
    {
        SceneManager.LoadScene(2);
    }
    public void Options()
    {
        if (!optionsEnabled & !isWorked)
        {
            isWorked = true;
            StartCoroutine(OpenOptions());
        }
        else if (optionsEnabled & !isWorked)
        {
            isWorked = true;
            StartCoroutine(CloseOptions());
        }
    }

    IEnumerator OpenOptions()
    {
        // Moves 10 units left per frame until x reaches -width/2, so a 640-wide panel takes 64
        // frames to go from 320 to -320. The last step can overshoot by less than 10.
        while (optionPanel.rectTransform.anchoredPosition.x > -optionPanel.rectTransform.sizeDelta.x / 2)
        {
            optionPanel.rectTransform.anchoredPosition -= new Vector2(10f, 0);
           yield return null;
        }

        optionsEnabled = true;
        isWorked = false;
    } 
    
    IEnumerator CloseOptions()
    {
        // Mirror of OpenOptions, ending at +width/2.
        while (optionPanel.rectTransform.anchoredPosition.x < optionPanel.rectTransform.sizeDelta.x / 2)
        {
            optionPanel.rectTransform.anchoredPosition += new Vector2(10f, 0);
           yield return null;
        }

        optionsEnabled = false;
        isWorked = false;
    }
    public void Quit()
    {
        Application.Quit();
    }
}
