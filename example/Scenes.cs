using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's builders for the three scenes: just the objects that the scripts' fields, Find,
/// GetChild and CompareTag calls expect, with buttons wired as the scenes' OnClick would be. Art is
/// blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("Loading", BuildLoading);
        Engine.AddScene("MainMenu", BuildMainMenu);
        Engine.AddScene("GamePlay", BuildGamePlay);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, 0, z);
        if (parent)
            go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static Button MakeButton(string name, GameObject parent, Action onClick)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static GameObject MakeBox(string name, GameObject parent, float x, float z, float size, string tag, bool active = true)
    {
        GameObject go = Make(name, parent, active, x, z);
        go.tag = tag;
        Collider box = go.AddComponent<Collider>();
        box.size = new Vector3(size, size, size);
        box.isTrigger = true;
        return go;
    }

    static void BuildLoading()
    {
        GameObject ads = Make("AdsManager");
        ads.AddComponent<AdsManager>().Banner_Position = AdsManager.BannerAt.Bottom;
        ads.AddComponent<AudioSource>();
        Make("Loading").AddComponent<Loading>();
    }

    static void BuildMainMenu()
    {
        MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
        menu.MainMenuPanel = Make("MainMenuPanel");
        MakeButton("Play", menu.MainMenuPanel, menu.OnPlayClick);
        MakeButton("Exit", menu.MainMenuPanel, menu.OnExitClick);
        MakeButton("MoreGames", menu.MainMenuPanel, menu.MoreGames);
        MakeButton("RateUs", menu.MainMenuPanel, menu.RateUs);
        menu.LevelsPanel = Make("LevelsPanel", null, false);
        MakeButton("Back", menu.LevelsPanel, menu.OnBackClick);
        menu.LevelButton = new Button[14];
        for (int n = 1; n <= 15; n++)
        {
            int level = n;
            Button button = MakeButton("Level" + n, menu.LevelsPanel, () => menu.OnLevelClick(level));
            if (n == 1)
                continue;
            button.enabled = false;
            Make("Lock", button.gameObject);
            menu.LevelButton[n - 2] = button;
        }
        menu.LoadingPanel = Make("LoadingPanel", null, false);
        menu.TotalCash = Make("TotalCash").AddComponent<Text>();
    }

    /// <summary>
    /// Every level has the same layout: spawn 5 ahead, passengers beside the pick point 40
    /// ahead, the drop point 400 ahead (far past the traffic's 150), water 60 to the side.
    /// </summary>
    static void BuildGamePlay()
    {
        PlayUI ui = Make("PlayUI").AddComponent<PlayUI>();
        ui.GrassSky = new Material { name = "Grass" };
        ui.DesertSky = new Material { name = "Desert" };
        ui.SnowSky = new Material { name = "Snow" };
        ui.GrassTextures = new[] { new Texture2D(1, 1) };
        ui.DesertTextures = new[] { new Texture2D(1, 1) };
        ui.SnowTextures = new[] { new Texture2D(1, 1) };
        ui.trn = Make("Terrain").AddComponent<Terrain>();
        ui.trn.terrainData = new TerrainData();
        ui.DirLight = Make("Light").AddComponent<Light>();
        ui.DirLight.gameObject.AddComponent<AudioSource>();
        ui.tpsCamera = Make("TpsCamera");
        ui.rain1 = Make("Rain", null, false);
        ui.snow1 = Make("Snow", null, false);
        ui.miniMap = Make("MiniMapView", null, false);

        GameObject bus = ui.Bus1 = Make("Bus1", null, false);
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<Collider>().size = new Vector3(3, 3, 10);
        bus.AddComponent<RCC_CarControllerV3>();
        GamePlay game = bus.AddComponent<GamePlay>();
        for (int k = 1; k <= 3; k++)
        {
            GameObject path = Make("WayPoints" + k, bus);
            Make("Door", path, true, 3, -3);
            Make("Aisle", path, true, 0, -3);
            Make("Seat", path, true, 0, 2 * k - 2);
        }
        game.doors = Make("Doors", bus);
        game.doors.AddComponent<Animator>();
        ui.bus1Viper = Make("Wiper", bus);
        ui.bus1Viper.AddComponent<Animator>();
        ui.bus1HeadLights = Make("Lights", bus, false);
        ui.bus1FpsCamera = Make("FpsCamera", bus, false);
        ui.bus1RainSprite = Make("RainSprite", bus, false);
        ui.bus1RainSprite.AddComponent<SpriteRenderer>();

        ui.levels = new GameObject[15];
        for (int n = 0; n < 15; n++)
        {
            GameObject level = ui.levels[n] = Make("Level" + (n + 1), null, false);
            Make("SpawnPoint", level, true, 0, 5);
            GameObject riders = Make("Passengers", level);
            string[] names = { "Male1", "Male2", "Female1" };
            for (int i = 0; i < 3; i++)
            {
                GameObject rider = Make(names[i], riders, true, 6, 38 + 2 * i);
                rider.AddComponent<Animator>();
                rider.AddComponent<Rigidbody>();
                rider.AddComponent<Collider>();
                PassengerMove move = rider.AddComponent<PassengerMove>();
                move.enabled = false;
                move.bus = bus;
                move.speed = 3;
            }
            MakeBox("PickPoint", level, 0, 40, 4, "PickPoint");
            MakeBox("DropPoint", level, 0, 400, 6, "DropPoint", false);
            MakeBox("Water", level, 60, 0, 20, "Water");
        }

        GameObject play = ui.PlayPanel = game.playPanel = Make("PlayPanel");
        ui.viperButton = MakeButton("Viper", play, ui.OnViperClick);
        ui.headLightsButton = MakeButton("HeadLights", play, ui.OnHeadLightsClick);
        Button miniMap = MakeButton("MiniMap", play, ui.OnMiniMapClick);
        foreach (Button glowing in new[] { ui.viperButton, ui.headLightsButton, miniMap })
            Make("Glow", glowing.gameObject, false);
        ui.changeControl = MakeButton("Controls", play, ui.ChangeControls);
        Make("Arrows", ui.changeControl.gameObject);
        Make("Steering", ui.changeControl.gameObject, false);
        MakeButton("Camera", play, ui.OnCameraClick);
        MakeButton("Pause", play, ui.OnPauseClick);
        GameObject horn = Make("Horn", play);
        horn.AddComponent<AudioSource>();
        horn.AddComponent<Horn>();
        ui.TimeText = Make("TimeText", play).AddComponent<Text>();
        game.parkingImage = Make("Parking", play, false).AddComponent<Image>();
        game.parkingImage.fillAmount = 0;

        GameObject pause = ui.PausePanel = Make("PausePanel", null, false);
        MakeButton("Resume", pause, ui.OnResumeClick);
        MakeButton("Replay", pause, ui.OnReplay);
        MakeButton("Home", pause, ui.OnHomeClick);
        MakeButton("RateUs", pause, ui.RateUs);
        MakeButton("MoreGames", pause, ui.MoreGames);
        MakeButton("OffroadTruck", pause, ui.OffroadTruckAd);
        MakeButton("PTIBus", pause, ui.PTIBusAd);
        GameObject fail = ui.LevelFailPanel = game.levelFailPanel = Make("LevelFailPanel", null, false);
        MakeButton("Replay", fail, ui.OnReplay);
        MakeButton("Home", fail, ui.OnHomeClick);
        GameObject complete = game.levelCompletePanel = Make("LevelCompletePanel", null, false);
        game.cashText = Make("CashText", complete).AddComponent<Text>();
        MakeButton("NextLevel", complete, ui.OnNextLevel);
        MakeButton("Replay", complete, ui.OnLevelCompleteReplay);
        MakeButton("Home", complete, ui.OnHomeClick);

        AIContoller traffic = Make("Traffic").AddComponent<AIContoller>();
        traffic.player = bus;
        traffic.currentVehicles = traffic.currentHumans = 1;
        foreach (string kind in new[] { "Vehicle", "Pedestrian" })
        {
            GameObject parked = Make(kind, null, true, -10, -10);
            DestroyGameObject cleanup = parked.AddComponent<DestroyGameObject>();
            cleanup.myRoot = parked;
            cleanup.myBody = parked.AddComponent<Renderer>();
            cleanup.vehicle = kind == "Vehicle";
            cleanup.human = !cleanup.vehicle;
        }
    }
}
