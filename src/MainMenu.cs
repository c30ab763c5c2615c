/*
 * Main menu that switches between menu, level-select and loading panels. On wake it restores time,
 * jumps straight to level select after a next-level request, shows level buttons unlocked by the
 * saved "T" flags, and keeps saved cash at a minimum of 100. Choosing a level stores its number in
 * "Level" and loads the gameplay scene, where GamePlay reads it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
    public GameObject LoadingPanel;
    public GameObject MainMenuPanel;
    public GameObject LevelsPanel;
    int l;
    public Text TotalCash;
    int currentTotalCash;
    public Button[] LevelButton;
	// Use this for initialization
	void Awake () {
        Time.timeScale = 1;
        // The flag is set elsewhere when the player asks for the next level; it opens level select
        // directly and is cleared so that a later return lands on the main panel.
        if (PlayUI.IsNextLevelButtonClick)
        {
            OnPlayClick();
            PlayUI.IsNextLevelButtonClick = false;
            AdsManager.Instance.GetComponent<AudioSource>().volume = 1;
        }
        CheckLevelsStatus();
        CashStatus();
    }
    void CashStatus()
    {
        currentTotalCash = PlayerPrefs.GetInt("TotalCash");
        // Floors the balance at 100; for example, a saved 40, or nothing saved, is shown and
        // stored as 100.
        if (currentTotalCash<100)
        {
            PlayerPrefs.SetInt("TotalCash",100);
            currentTotalCash = PlayerPrefs.GetInt("TotalCash");
        }
        TotalCash.text = currentTotalCash.ToString();

    }

    public void OnPlayClick()
    {
        MainMenuPanel.SetActive(false);
        LevelsPanel.SetActive(true);

    }
    public void OnBackClick()
    {
        LevelsPanel.SetActive(false);
        MainMenuPanel.SetActive(true);
    }
    public void OnExitClick()
    {
       
        Debug.Log("Exit");
        Application.Quit();
    }
    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games+Maker");
    }
    public void OnLevelClick(int l)
    {
        // GamePlay.UnlockLevels reads this value later, so l must be the 1-based level number.
        PlayerPrefs.SetInt("Level",l);
        StartCoroutine("Loading");
    }
    IEnumerator Loading()
    {
        LevelsPanel.SetActive(false);
        // The loading panel is shown before the scene load starts.
        LoadingPanel.SetActive(true);
        Application.LoadLevel("GamePlay");
        yield break;
    }
   
    public void RateUs()
    {
        Application.OpenURL("market://details?id=com.fenvitia.hillbusdrivingsimulator.offroad");
    }
    /// <summary>
    /// Button index i stands for level i+2, so "LevelTwoUnL" opens LevelButton[0] and
    /// "LevelFifteenUnL" opens LevelButton[13]; each unlock enables the Button and hides its "Lock"
    /// child.
    /// </summary>
    public void CheckLevelsStatus()
    {
        if (PlayerPrefs.GetString("LevelTwoUnL").Equals("T"))
        {
            LevelButton[0].gameObject.GetComponent<Button>().enabled = true;
            LevelButton[0].transform.Find("Lock").gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetString("LevelThreeUnL").Equals("T"))
        {
            LevelButton[1].gameObject.GetComponent<Button>().enabled = true;
            LevelButton[1].transform.Find("Lock").gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetString("LevelFourUnL").Equals("T"))
        {
            LevelButton[2].gameObject.GetComponent<Button>().enabled = true;
            LevelButton[2].transform.Find("Lock").gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetString("LevelFiveUnL").Equals("T"))
        {
            LevelButton[3].gameObject.GetComponent<Button>().enabled = true;
            LevelButton[3].transform.Find("Lock").gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetString("LevelSixUnL").Equals("T"))
        {
            LevelButton[4].gameObject.GetComponent<Button>().enabled = true;
            LevelButton[4].transform.Find("Lock").gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetString("LevelSevenUnL").Equals("T"))
        {
            LevelButton[5].gameObject.GetComponent<Button>().enabled = true;
            LevelButton[5].transform.Find("Lock").gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetString("LevelEightUnL").Equals("T"))
        {
            LevelButton[6].gameObject.GetComponent<Button>().enabled = true;
            LevelButton[6].transform.Find("Lock").gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetString("LevelNineUnL").Equals("T"))
        {
            LevelButton[7].gameObject.GetComponent<Button>().enabled = true;
            LevelButton[7].transform.Find("Lock").gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetString("LevelTenUnL").Equals("T"))
        {
            LevelButton[8].gameObject.GetComponent<Button>().enabled = true;
            LevelButton[8].transform.Find("Lock").gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetString("LevelElevenUnL").Equals("T"))
        {
            LevelButton[9].gameObject.GetComponent<Button>().enabled = true;
            LevelButton[9].transform.Find("Lock").gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetString("LevelTwelveUnL").Equals("T"))
        {
            LevelButton[10].gameObject.GetComponent<Button>().enabled = true;
            LevelButton[10].transform.Find("Lock").gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetString("LevelThirteenUnL").Equals("T"))
        {
            LevelButton[11].gameObject.GetComponent<Button>().enabled = true;
            LevelButton[11].transform.Find("Lock").gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetString("LevelFourteenUnL").Equals("T"))
        {
            LevelButton[12].gameObject.GetComponent<Button>().enabled = true;
            LevelButton[12].transform.Find("Lock").gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetString("LevelFifteenUnL").Equals("T"))
        {
            LevelButton[13].gameObject.GetComponent<Button>().enabled = true;
            LevelButton[13].transform.Find("Lock").gameObject.SetActive(false);
        }




    }
}
