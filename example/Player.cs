using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The player's actions on simulated time, each answered with one line: the scene, the panels and
/// texts on screen, and in a level what the HUD shows.
/// </summary>
public static class Player
{
    const string Help = "Actions: click NAME, hold NAME, release NAME, drive NAME, wait SECONDS";

    /// <summary>Loads the splash scene, as Unity does at launch.</summary>
    public static string Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("Loading");
        Engine.Frame();
        return Status();
    }

    public static string Do(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string name = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                return Click(name);
            case "hold":
            case "release":
                return Point(name, words[0] == "hold");
            case "drive":
                return Drive(name);
            case "wait":
                if (!float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                    return Help;
                Engine.Run(seconds);
                return Status();
        }
        return Help;
    }

    static string Click(string name)
    {
        GameObject target = GameObject.Find(name);
        Button button = target ? target.GetComponent<Button>() : null;
        if (!button)
            return name + " is no button on screen";
        if (!button.enabled)
            return name + " is locked";
        EventSystem.current.SetSelectedGameObject(target);
        Engine.Call(button.onClick.Invoke);
        Engine.Frame();
        return Status();
    }

    static string Point(string name, bool down)
    {
        GameObject target = GameObject.Find(name);
        if (!target)
            return name + " is not on screen";
        PointerEventData data = new PointerEventData(EventSystem.current);
        if (down)
            Engine.Call(() => target.GetComponent<IPointerDownHandler>()?.OnPointerDown(data));
        else
            Engine.Call(() => target.GetComponent<IPointerUpHandler>()?.OnPointerUp(data));
        Engine.Frame();
        return Status();
    }

    /// <summary>Does the car controller's part: the bus goes to a point of the current level and stays.</summary>
    static string Drive(string name)
    {
        PlayUI ui = (PlayUI)Object.FindObjectOfType(typeof(PlayUI));
        Transform point = ui ? ui.levels[PlayUI.getWhichLevel - 1].transform.Find(name) : null;
        if (!point)
            return "No " + name + " in this level";
        Rigidbody body = ui.Bus1.GetComponent<Rigidbody>();
        if (body.isKinematic)
            return "The bus is held while passengers board";
        ui.Bus1.transform.position = point.position;
        body.velocity = Vector3.zero;
        Engine.Frame();
        return Status();
    }

    public static string Status()
    {
        List<string> parts = new List<string> { SceneManager.GetActiveScene().name };
        IEnumerable<Transform> shown = Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>();
        parts.AddRange(shown.Where(t => t.name.EndsWith("Panel")).Select(t => t.name));
        parts.AddRange(Object.FindObjectsOfType(typeof(Text)).Cast<Text>().Where(t => t.text != "").Select(t => t.name + " " + t.text));
        GameObject music = GameObject.Find("AdsManager");
        if (music)
            parts.Add("music " + music.GetComponent<AudioSource>().volume);
        PlayUI ui = (PlayUI)Object.FindObjectOfType(typeof(PlayUI));
        if (!ui)
            return string.Join(" | ", parts);
        GameObject parking = GameObject.Find("Parking");
        if (parking)
            parts.Add("parking " + Math.Round(parking.GetComponent<Image>().fillAmount * 100) + "%");
        parts.Add("seated " + GamePlay.passengersSitCount + "/" + GamePlay.passengersCount);
        parts.Add("sky " + RenderSettings.skybox.name + ", light " + ui.DirLight.intensity);
        string[] switched = { "PickPoint", "DropPoint", "Rain", "Snow", "RainSprite", "Lights", "TpsCamera", "FpsCamera", "MiniMapView", "Arrows", "Steering" };
        IEnumerable<string> on = shown.Where(t => switched.Contains(t.name)).Select(t => t.name)
            .Concat(shown.Where(t => t.name == "Glow").Select(t => t.parent.name + " glow"))
            .Concat(Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Where(a => a.isPlaying).Select(a => a.name + " sound"));
        if (ui.bus1Viper.GetComponent<Animator>().GetBool("ViperOn"))
            on = on.Append("wiping");
        parts.Add("on: " + string.Join(", ", on));
        parts.Add("traffic " + AIContoller.manager.currentVehicles + " vehicles, " + AIContoller.manager.currentHumans + " humans");
        return string.Join(" | ", parts);
    }
}
