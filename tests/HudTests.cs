/*
 * Plays level one and drives the in-play HUD buttons through Player.Do. The assertions read the
 * status line Do returns, whose "on:" part lists the objects currently switched on. The tests
 * cover the wiper fade on the bus's rain sprite, the light, camera, control and minimap toggles
 * (with the RCC controller setting they change), and pause freezing both the countdown and the
 * fade. They also cover replay, next level, home, exit, the store links and the horn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
    /// <summary>
    /// Reads the alpha of the RainSprite under Bus1, which the wiper button fades.
    /// </summary>
    static float RainAlpha()
    {
        return GameObject.Find("Bus1").transform.Find("RainSprite").GetComponent<SpriteRenderer>().color.a;
    }

    [Fact]
    public void HudSwitchesWipersLightsCameraControlsAndMinimap()
    {
        PlayLevelOne();
        Assert.Contains("on: TpsCamera, PickPoint, Arrows, Viper glow, wiping |", Do("click Viper", "wait 2"));
        // After two seconds of wiping, the alpha has gone below zero, so the fade does not clamp
        // at 0.
        Assert.True(RainAlpha() < 0);
        Assert.Contains("on: TpsCamera, PickPoint, Arrows |", Do("click Viper", "wait 4"));
        // A second Viper click stops wiping, and four seconds later the alpha is back at 1 or
        // above.
        Assert.True(RainAlpha() >= 1);
        Assert.Contains("on: MiniMapView, Lights, FpsCamera, PickPoint, Steering, HeadLights glow, MiniMap glow |",
            Do("click HeadLights", "click Camera", "click Controls", "click MiniMap"));
        Assert.Equal(RCC_Settings.MobileController.SteeringWheel, RCC_Settings.Instance.mobileController);
        // Clicking the same four buttons again turns each one back off and restores touch-screen
        // control.
        Assert.Contains("on: TpsCamera, PickPoint, Arrows |", Do("click HeadLights", "click Camera", "click Controls", "click MiniMap"));
        Assert.Equal(RCC_Settings.MobileController.TouchScreen, RCC_Settings.Instance.mobileController);
    }

    [Fact]
    public void PauseFreezesCountdownAndFadesAndResumeGoesOn()
    {
        PlayLevelOne();
        Do("wait 1", "click Viper", "wait 0.5");
        float alpha = RainAlpha();
        Assert.Contains("| PausePanel |", Do("click Pause", "wait 5"));
        Assert.Equal(alpha, RainAlpha());
        // Level one starts at 200 seconds. One second gives 199 = 03:19, the five paused seconds
        // add nothing, and two more seconds give 197 = 03:17.
        Assert.Contains("TimeText 03:19", Do("click Resume"));
        Assert.Contains("TimeText 03:17", Do("wait 2"));
        Assert.True(RainAlpha() < alpha);
    }

    [Fact]
    public void ReplayNextLevelReplayAfterCompletionHomeAndExit()
    {
        PlayLevelOne();
        Complete();
        Assert.StartsWith("MainMenu | LevelsPanel", Do("click NextLevel"));
        Do("click Level1");
        Complete();
        Assert.Contains("GamePlay | PlayPanel", Do("click Replay", "wait 1"));
        Assert.True(GameObject.Find("Level1"));
        // Replay from the pause panel restarts the countdown, so one second in it reads 03:19
        // again.
        Assert.Contains("| PlayPanel | TimeText 03:19 |", Do("click Pause", "click Replay", "wait 1"));
        Assert.StartsWith("Loading", Do("click Pause", "click Home"));
        Do("wait 4", "click Exit");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void StoreLinksOpenTheirAddresses()
    {
        Menu();
        Do("click RateUs", "click MoreGames", "click Play", "click Level1", "click Pause");
        Do("click RateUs", "click MoreGames", "click OffroadTruck", "click PTIBus");
        // Six link clicks, two on the menu and four on the pause panel, must print six different
        // addresses.
        Assert.Equal(6, Output.Split('\n').Where(line => line.StartsWith("OpenURL: ")).Distinct().Count());
    }

    [Fact]
    public void HornSoundsWhileHeld()
    {
        PlayLevelOne();
        Assert.Contains("Horn sound", Do("hold Horn"));
        Assert.DoesNotContain("Horn sound", Do("release Horn"));
    }
}
