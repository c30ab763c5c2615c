/*
 * Runs one play session of a bus level. Awake reads the saved "Level" number, activates that level
 * object, fits terrain, sky and weather to it, sets the time limit and puts the bus at the level's
 * spawn point. The TimeLeft coroutine then counts down once a second and opens the fail panel at
 * zero. The other public methods are UI button handlers. They toggle wipers, headlights, camera,
 * control scheme and minimap, pause through Time.timeScale, or leave the scene while passing
 * intent through static flags.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.AI;

public class PlayUI : MonoBehaviour
{

    public Material DesertSky;

    public Material SnowSky;

    public Material GrassSky;


    public GameObject PlayPanel;
    public GameObject PausePanel;

    public GameObject Bus1;

    public GameObject LevelFailPanel;
    public Light DirLight;
    int CurrentLevel;
    public Text TimeText;

    /// <summary>
    /// Seconds left on the clock; SetLevel assigns it from the level number and TimeLeft counts it
    /// down.
    /// </summary>
    public int time;

    public Terrain trn;

    public Texture2D[] SnowTextures;
    public Texture2D[] DesertTextures;
    public Texture2D[] GrassTextures;


    /// <summary>
    /// Static so they outlive a scene load and the next scene can read them; Awake clears them at
    /// the start of each session.
    /// </summary>
    public static bool IsNextLevelButtonClick;
    public static bool IsHomeClick;

    public static int getWhichBus;
    /// <summary>
    /// One-based level number read from PlayerPrefs, so its object is levels[getWhichLevel - 1].
    /// </summary>
    public static int getWhichLevel;


    /// <summary>
    /// The first child of each level object is the bus spawn pose that SetBus copies.
    /// </summary>
    public GameObject[] levels;

    public GameObject bus1Viper;
    public GameObject bus1HeadLights;
    public GameObject tpsCamera;
    public GameObject bus1FpsCamera;
    public GameObject rain1;
    public GameObject snow1;
    public GameObject bus1RainSprite;

    public GameObject miniMap;

    bool isViperOn;
    bool isheadLightsOn;
    bool isCameraClick;
    bool isSteeringWheel;
    bool isMiniMapOn;

    public Button viperButton;
    public Button headLightsButton;
    public Button changeControl;

    int min, sec;

    /// <summary>
    /// Both fade coroutines write this field; each wiper click stops the running fade before
    /// starting the other, so only one writes at a time.
    /// </summary>
    float tempAlphaValue;

    SpriteRenderer rainSprite;

    Coroutine rainSpriteRoutine;

    void Awake()
    {
        // Resets timeScale because pausing or failing leaves it at 0, and that value carries over
        // when a scene is loaded.
        Time.timeScale = 1f;
        IsNextLevelButtonClick = false;
        IsHomeClick = false;

        // SetLevel must run first because it sets getWhichLevel, which SetBus uses to find the
        // spawn point.
        SetLevel();
        SetBus();

        RCC.SetMobileController(RCC_Settings.MobileController.TouchScreen);

        AdsManager.Instance.GetComponent<AudioSource>().volume = 0.5f;
    }

    void SetLevel()
    {
        // The stored value must lie from 1 to levels.Length, since it is used minus one as the
        // array index.
        getWhichLevel = PlayerPrefs.GetInt("Level");
        levels[getWhichLevel-1].SetActive(true);
        SetWeather(getWhichLevel);
        // Maps the level to its time limit in seconds; for example, level 9 gets 280, shown as
        // 04:40. A level in none of these lists keeps the time it already held.
        if (getWhichLevel == 1 || getWhichLevel == 2 || getWhichLevel == 4 || getWhichLevel == 8)
        {
            time = 200;
        }
        else if (getWhichLevel == 3 || getWhichLevel == 6 || getWhichLevel == 7 || getWhichLevel == 10 || getWhichLevel == 13 || getWhichLevel == 15)
        {
            time = 210;
        }
        else if(getWhichLevel==5)
        {
            time = 200;
        }
        else if (getWhichLevel == 9)
        {
            time = 280;
        }
        else if(getWhichLevel==11 || getWhichLevel == 14)
        {
            time = 260;
        }
        else if(getWhichLevel == 12)
        {
            time = 150;
        }
        StartCoroutine("TimeLeft");
    }
    void SetBus()
    {
        Bus1.SetActive(true);
        Bus1.transform.position = levels[getWhichLevel - 1].transform.GetChild(0).transform.position;
        Bus1.transform.rotation = levels[getWhichLevel - 1].transform.GetChild(0).transform.rotation;
        Bus1.GetComponent<RCC_CarControllerV3>().NGear = true;
       
        // Cached here so the wiper fade coroutines have a sprite to work on from the first click.
        rainSprite = bus1RainSprite.GetComponent<SpriteRenderer>();
        Bus1.GetComponent<RCC_CarControllerV3>().semiAutomaticGear = true;
    }

    void SetWeather(int i)
    {
        // Levels cycle in groups of four: 1, 5, 9, 13 grass; 2, 6, 10, 14 desert; 3, 7, 11, 15
        // snow; 4, 8, 12 grass in a dark rainstorm.
        if (i == 1 || i==5 || i==9 || i==13)
        {
            // Builds a new splat prototype for each texture and assigns the whole array, so every
            // terrain layer is replaced by this theme's textures in array order.
            SplatPrototype[] tempTextures =
                    new SplatPrototype[GrassTextures.Length];
            for (int j = 0; j < GrassTextures.Length; j++)
            {
                tempTextures[j] = new SplatPrototype();
                tempTextures[j].texture = GrassTextures[j];

            }
            trn.terrainData.splatPrototypes = tempTextures;
            RenderSettings.skybox = GrassSky;
        }
        // This starts a new if-chain, but the level sets don't overlap, so at most one theme
        // branch runs for any level.
        if (i == 2 || i == 6 || i == 10 || i == 14)
        {
            SplatPrototype[] tempTextures =
                new SplatPrototype[DesertTextures.Length];
            for (int j = 0; j < DesertTextures.Length; j++)
            {
                tempTextures[j] = new SplatPrototype();
                tempTextures[j].texture = DesertTextures[j];
            }
            trn.terrainData.splatPrototypes = tempTextures;
            RenderSettings.skybox = DesertSky;
        }
        else if (i == 3 || i == 7 || i == 11 || i == 15)
        {
            SplatPrototype[] tempTextures =
                    new SplatPrototype[SnowTextures.Length];
            for (int j = 0; j < SnowTextures.Length; j++)
            {
                tempTextures[j] = new SplatPrototype();
                tempTextures[j].texture = SnowTextures[j];
            }
            trn.terrainData.splatPrototypes = tempTextures;
            RenderSettings.skybox = SnowSky;
            snow1.SetActive(true);
        }
        else if(i==4 || i==8 || i==12)
        {
            SplatPrototype[] tempTextures =  new SplatPrototype[GrassTextures.Length];

            for (int j = 0; j < GrassTextures.Length; j++)
            {
                tempTextures[j] = new SplatPrototype();
                tempTextures[j].texture = GrassTextures[j];
            }
            trn.terrainData.splatPrototypes = tempTextures;
            RenderSettings.skybox = GrassSky;
            // Storm levels dim the directional light, play the audio source on the light's object,
            // enable rain and show the windshield rain sprite that the wipers fade.
            DirLight.intensity = .3f;
            DirLight.GetComponent<AudioSource>().Play();
            rain1.SetActive(true);
            bus1RainSprite.SetActive(true);

        }
    }

    IEnumerator TimeLeft()
    {
        while (true)
        {
            // WaitForSeconds uses scaled time, so the countdown halts while timeScale is 0 during
            // a pause, and it stays halted after a fail.
            yield return new WaitForSeconds(1f);
            time--;
            // For time 130: min = 2 and sec = 130 - 120 = 10, which the format shows as 02:10.
            min = Mathf.FloorToInt(time / 60f);
            sec = Mathf.FloorToInt(time - min * 60);
            TimeText.text = string.Format("{00:00}:{01:00}", min, sec);
            // Fires on the tick that reaches zero; setting timeScale to 0 then stops any further
            // ticks.
            if (time == 0)
            {
                PlayPanel.SetActive(false);
                LevelFailPanel.SetActive(true);
                AdsManager.Instance.ShowInterstitial();
                Time.timeScale = 0;
            }
        }
    }
    

    public void OnViperClick()
    {
        if (!isViperOn)
        {
            bus1Viper.GetComponent<Animator>().SetBool("ViperOn", true);
            // currentSelectedGameObject is the button just clicked, so this handler must be wired
            // to a button that has a child named Glow.
            EventSystem.current.currentSelectedGameObject.transform.Find("Glow").gameObject.SetActive(true);
            isViperOn = true;
            // Stops a fade still in progress so the two coroutines don't push the alpha in
            // opposite directions.
            if (rainSpriteRoutine != null) StopCoroutine(rainSpriteRoutine);
            rainSpriteRoutine = StartCoroutine(RainSpriteOffEffect(rainSprite));
        }
        else
        {
            bus1Viper.GetComponent<Animator>().SetBool("ViperOn", false);
            EventSystem.current.currentSelectedGameObject.transform.Find("Glow").gameObject.SetActive(false);
            isViperOn = false;
            if (rainSpriteRoutine != null) StopCoroutine(rainSpriteRoutine);
            rainSpriteRoutine = StartCoroutine(RainSpriteOnEffect(rainSprite));
        }

    }

    /// <summary>
    /// Fades the rain sprite out by 0.15 alpha every 0.2 s with RGB set to white. The loop tests
    /// the alpha read before the last subtraction, so from 0.3 it writes 0.15, 0.0 and then -0.15
    /// before stopping.
    /// </summary>
    IEnumerator RainSpriteOffEffect(SpriteRenderer busRainSprite)
    {

        tempAlphaValue = busRainSprite.color.a;
        
        while (tempAlphaValue>0)
        {
            yield return new WaitForSeconds(.2f);
            tempAlphaValue = busRainSprite.color.a;
            busRainSprite.color = new Color(1f, 1f, 1f, tempAlphaValue-.15f);
            Debug.Log("Off");
            Debug.Log(tempAlphaValue);
        }
    }
    /// <summary>
    /// Fades back in by 0.1 every 0.2 s until the alpha read at the start of a pass is at least
    /// 1.5, so the written alpha ends about one step past 1.5.
    /// </summary>
    IEnumerator RainSpriteOnEffect(SpriteRenderer busRainSprite)
    {
        tempAlphaValue = busRainSprite.color.a;

        while (tempAlphaValue < 1.5f)
        {
            yield return new WaitForSeconds(.2f);
            tempAlphaValue = busRainSprite.color.a;
            busRainSprite.color = new Color(1f, 1f, 1f, tempAlphaValue+.1f);
            
            Debug.Log("On");
            Debug.Log(tempAlphaValue);
        }
    }
    public void OnHeadLightsClick()
    {
        if (!isheadLightsOn)
        {
            bus1HeadLights.SetActive(true);
            EventSystem.current.currentSelectedGameObject.transform.Find("Glow").gameObject.SetActive(true);
            isheadLightsOn = true;
        }
        else
        {
            bus1HeadLights.SetActive(false);
            EventSystem.current.currentSelectedGameObject.transform.Find("Glow").gameObject.SetActive(false);
            isheadLightsOn = false;
        }
    }

    public void OnCameraClick()
    {
        // Switches between the third-person camera and the bus's first-person camera; the first
        // click goes to first-person.
        if (!isCameraClick)
        {
            tpsCamera.SetActive(false);
            bus1FpsCamera.SetActive(true);
            isCameraClick = true;
        }
        else
        {
            tpsCamera.SetActive(true);
            bus1FpsCamera.SetActive(false);
            isCameraClick = false;
        }
        
    }

    public void ChangeControls()
    {
        // Alternates mobile input between SteeringWheel and TouchScreen, the mode Awake starts
        // with, and swaps the clicked button's Arrows and Steering children to match.
        if (!isSteeringWheel)
        {
            RCC.SetMobileController(RCC_Settings.MobileController.SteeringWheel);
            isSteeringWheel = true;
            EventSystem.current.currentSelectedGameObject.transform.Find("Arrows").gameObject.SetActive(false);
            EventSystem.current.currentSelectedGameObject.transform.Find("Steering").gameObject.SetActive(true);
        }
        else
        {
            RCC.SetMobileController(RCC_Settings.MobileController.TouchScreen);
            isSteeringWheel = false;
            EventSystem.current.currentSelectedGameObject.transform.Find("Steering").gameObject.SetActive(false);
            EventSystem.current.currentSelectedGameObject.transform.Find("Arrows").gameObject.SetActive(true);
        }
    }

    public void OnPauseClick()
    {
        // A timeScale of 0 also freezes TimeLeft and any rain fade, since both wait on scaled
        // time.
        Time.timeScale = 0;
        PlayPanel.SetActive(false);
        PausePanel.SetActive(true);
        
    }
    public void OnResumeClick()
    {
        Time.timeScale = 1;
        PlayPanel.SetActive(true);
        PausePanel.SetActive(false);
    }

    public void OnReplay()
    {
        // Reloads GamePlay, whose Awake reads the same saved level again.
        Application.LoadLevel("GamePlay");
    }
    public void OnHomeClick()
    {
        // Set before the load so the Loading scene can read it; the static survives the scene
        // change.
        IsHomeClick = true;
        Application.LoadLevel("Loading");
    }
    public void OnNextLevel()
    {
        // The MainMenu scene reads this static flag after it loads.
        IsNextLevelButtonClick = true;
        Application.LoadLevel("MainMenu");
    }

    public void OnLevelCompleteReplay()
    {
        // Writes the current level back under "Level" so the SetLevel of the reloaded GamePlay
        // scene picks it again.
        PlayerPrefs.SetInt("Level", getWhichLevel);
        Application.LoadLevel("GamePlay");
    }

    public void OnMiniMapClick()
    {
        // Same toggle pattern as the other buttons: the flag, the minimap object and the clicked
        // button's Glow child flip together.
        if (!isMiniMapOn)
        {
            isMiniMapOn = true;
            miniMap.SetActive(true);
            EventSystem.current.currentSelectedGameObject.transform.Find("Glow").gameObject.SetActive(true);
        }
        else
        {
            isMiniMapOn = false;
            miniMap.SetActive(false);
            EventSystem.current.currentSelectedGameObject.transform.Find("Glow").gameObject.SetActive(false);
        }
        
    }
    /// <summary>
    /// Store and promotion buttons; each opens a fixed store address through Application.OpenURL.
    /// </summary>
    public void RateUs()
    {
        Application.OpenURL("market://details?id=com.example.hillbusgame");
    }
    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
    public void OffroadTruckAd()
    {
        Application.OpenURL("market://details?id=com.example.offroadtruckgame");
    }

    public void PTIBusAd()
    {
        Application.OpenURL("market://details?id=com.example.touristbusgame");
    }
}
