/*
 * Checks the splash and main menu: the splash shows an interstitial only when it is reached
 * through Home from a level, and then resets time and music. The menu shows cash raised to at
 * least 100, and the level list opens and closes. Level buttons unlock from saved "…UnL" flags,
 * and a level button saves the level number and loads GamePlay.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashAfterHomeResetsTimeAndMusicShowsOneInterstitialThenMenu()
    {
        PlayLevelOne();
        // Right after Home, the splash still has the level's music volume and no ad. Two seconds
        // later, the volume is 1, time runs again and one interstitial has shown.
        Assert.Contains("Loading | music 0.5", Do("click Pause", "click Home"));
        Assert.Equal(0, Count("Ad shown: interstitial"));
        Assert.Contains("Loading | music 1", Do("wait 2"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, Count("Ad shown: interstitial"));
        Assert.StartsWith("MainMenu", Do("wait 2"));
        Assert.Equal(1, Count("Ad shown: interstitial"));
        // Reaching the menu clears the Home flag, so a later splash does not show another
        // interstitial.
        Assert.False(PlayUI.IsHomeClick);
    }

    [Fact]
    public void SplashFromLaunchShowsNoInterstitial()
    {
        Assert.StartsWith("MainMenu", Menu());
        Assert.Equal(0, Count("Ad shown: interstitial"));
    }

    [Fact]
    public void MenuShowsCashRaisedTo100AndOpensAndClosesTheLevelList()
    {
        // On a fresh store the menu shows cash raised to 100 and saves that value.
        Assert.Contains("MainMenuPanel | TotalCash 100", Menu());
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCash"));
        Assert.Contains("| LevelsPanel |", Do("click Play"));
        Assert.Contains("| MainMenuPanel |", Do("click Back"));
    }

    [Fact]
    public void SavedCashOver100IsKept()
    {
        PlayerPrefs.SetInt("TotalCash", 250);
        Assert.Contains("TotalCash 250", Menu());
    }

    [Fact]
    public void MenuOpensExactlyTheFlaggedLevelsAndLockedOnesDoNothing()
    {
        PlayerPrefs.SetString("LevelThreeUnL", "T");
        PlayerPrefs.SetString("LevelFifteenUnL", "T");
        Menu();
        Do("click Play");
        Button[] buttons = ((MainMenu)Object.FindObjectOfType(typeof(MainMenu))).LevelButton;
        for (int i = 0; i < buttons.Length; i++)
        {
            // Button index i belongs to level i + 2: LevelThreeUnL opens index 1 and
            // LevelFifteenUnL opens index 13. Every other button stays disabled with its Lock
            // shown.
            bool open = i == 1 || i == 13;
            Assert.Equal(open, buttons[i].enabled);
            Assert.Equal(!open, buttons[i].transform.Find("Lock").gameObject.activeSelf);
        }
        // Clicking a locked level only gets a message from Player, and the level list stays open.
        Assert.Equal("Level2 is locked", Do("click Level2"));
        Assert.StartsWith("MainMenu | LevelsPanel", Player.Status());
        Assert.StartsWith("GamePlay", Do("click Level3"));
    }

    [Fact]
    public void LevelButtonSavesTheLevelShowsLoadingAndLoadsGamePlay()
    {
        Menu();
        Do("click Play");
        // Invoking onClick directly shows the state before the frame ends: the loading panel is up
        // and level 1 is saved. GamePlay is built only on Engine.Frame.
        GameObject.Find("Level1").GetComponent<Button>().onClick.Invoke();
        Assert.True(GameObject.Find("LoadingPanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Engine.Frame();
        Assert.StartsWith("GamePlay | PlayPanel", Player.Status());
    }
}
