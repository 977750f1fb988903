// The engine's part for the level scene "Transporter", on the engine stand-in: builds the scene as
// its scene file would hold it, loads it, runs its frames, and passes on the player's actions, one
// a line from standard input, printing after each what the player would see.
using System;
using System.Globalization;
using System.Linq;
using Object = UnityEngine.Object;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Transporter
{
    public Gamemanager Game;

    public static void Main()
    {
        Transporter player = new Transporter();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.WriteLine(player.Do(line));
        Console.WriteLine(player.Do("quit"));
    }

    /// <summary>pref KEY VALUE, load, press NAME, drive X Z SECONDS, wait SECONDS, quit.</summary>
    public string Do(string line)
    {
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        string command = w.Length == 0 ? "" : w[0] + "/" + w.Length;
        if (Game == null && (command == "press/2" || command == "drive/4" || command == "wait/2"))
            return "no scene loaded: " + line;
        try
        {
            switch (command)
            {
                case "pref/3":
                    PlayerPrefs.SetInt(w[1], int.Parse(w[2]));
                    if (Game == null)
                        return "saved " + w[1] + " " + w[2];
                    break;
                case "load/1":
                    Engine.Reset();
                    Game = Build();
                    Engine.Load();
                    break;
                case "press/2":
                    Button button = GameObject.All.Select(g => g.GetComponent<Button>()).Where(b => b != null && b.gameObject.name == w[1])
                        .OrderBy(b => !b.gameObject.activeInHierarchy).FirstOrDefault();
                    if (button == null)
                        return "no button " + w[1];
                    button.OnPointerClick();
                    Engine.Frame();
                    break;
                case "drive/4":
                    Rigidbody car = Object.FindObjectOfType<RCCCarCamera>().playerCar.GetComponent<Rigidbody>();
                    car.velocity = new Vector3(Number(w[1]), 0, Number(w[2]));
                    Engine.Run(Number(w[3]));
                    car.velocity = Vector3.zero;
                    break;
                case "wait/2":
                    Engine.Run(Number(w[1]));
                    break;
                case "quit/1":
                    Engine.Quit();
                    return "quit";
                default:
                    return "not understood: " + line;
            }
        }
        catch (FormatException)
        {
            return "not understood: " + line;
        }
        return Status();
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    string Status()
    {
        Transform car = Object.FindObjectOfType<RCCCarCamera>().playerCar;
        ProgressTrack track = Object.FindObjectOfType<ProgressTrack>();
        string[] tasks = { "plough", "seed", "water", "harvest", "drop" };
        string[] farms = { "One", "Two", "Three", "Four" };
        int[] counts = { Game.PloughAnimCounter, Game.SeedCount, Game.WaterCount, Game.HarvestCount, Game.DropCount };
        string panels = string.Join(",", new[] { Game.Tutorial, Game.RccCanvas, Game.LevelPausedPanel, Game.LevelCompletePanel }.Where(p => p.activeSelf).Select(p => p.name));
        if (Game.Map.GetComponent<Animation>().IsPlaying("Show"))
            panels += ",map";
        return string.Format(CultureInfo.InvariantCulture,
            "level {0} | {1} at {2} | task {3} | field {4:0}% crops {5:0}% | panels {6} | time {7} | scene {8} | Money {9} XP {10} unlocked {11} farms done {12}",
            PlayerPrefs.GetInt("Level"), car?.gameObject.name, car?.position, string.Join(",", tasks.Where((t, i) => counts[i] == 1)),
            track.Percentage, track.PercentageCrops, panels, Time.timeScale, SceneManager.requestedScene,
            PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("XP"), string.Join(",", Enumerable.Range(2, 19).Where(l => PlayerPrefs.GetInt("Level" + l) == 1)),
            string.Join(",", farms.Where(f => PlayerPrefs.GetInt("Farm" + f + "Completed") == 1)));
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    static void Box(GameObject g, Vector3 center, Vector3 size, bool trigger = false)
    {
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
    }

    static GameObject UiButton(string name, Transform parent, UnityAction onClick, bool active = true)
    {
        GameObject g = Make(name, parent, active: active);
        g.AddComponent<Image>();
        g.AddComponent<Button>().onClick.AddListener(onClick);
        return g;
    }

    /// <summary>A car: body box, Rigidbody, controller, and four wheels.</summary>
    static GameObject Vehicle(string name)
    {
        GameObject car = Make(name, active: false);
        car.AddComponent<Rigidbody>();
        Box(car, new Vector3(0, 1, 0), new Vector3(3, 2, 5));
        RCCCarControllerV2 controller = car.AddComponent<RCCCarControllerV2>();
        controller.asphaltPhysicsMaterial = new PhysicMaterial { staticFriction = 0.6f };
        controller.grassPhysicsMaterial = new PhysicMaterial { staticFriction = 0.5f };
        controller.sandPhysicsMaterial = new PhysicMaterial { staticFriction = 0.4f };
        WheelCollider[] wheels = new WheelCollider[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject wheel = Make("Wheel" + i, car.transform, i % 2 == 0 ? -1.2f : 1.2f, 0.4f, i < 2 ? 1.8f : -1.8f);
            wheels[i] = wheel.AddComponent<WheelCollider>();
            wheel.AddComponent<RCCWheelCollider>();
        }
        controller.FrontLeftWheelCollider = wheels[0];
        controller.FrontRightWheelCollider = wheels[1];
        return car;
    }

    /// <summary>
    /// The level scene. The field lies at x -10..10, z 10..30; the vehicles start on its south
    /// side, facing north. The four farms' areas share the field: one is active at a time.
    /// </summary>
    public static Gamemanager Build()
    {
        GoogleMobileAdsScript ads = Make("Ads").AddComponent<GoogleMobileAdsScript>();
        ads.bannerAdType = GoogleMobileAdsScript.BannerAdType.Universal_Banner_320x50;
        ads.bannerAdId = "banner-unit";
        ads.interstitialAdId = "interstitial-unit";
        Gamemanager gm = Make("Gamemanager").AddComponent<Gamemanager>();

        Box(Make("Ground", y: -0.5f), Vector3.zero, new Vector3(200, 1, 200));
        GameObject soil = Make("FieldSoil", y: -0.45f, z: 20);
        soil.tag = "Player";
        Box(soil, Vector3.zero, new Vector3(20, 1, 20));
        GameObject[] farms = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            farms[i] = Make("FarmLand" + (i + 1), y: 1, z: 20);
            Box(farms[i], Vector3.zero, new Vector3(20, 2, 20), true);
            farms[i].AddComponent<TriggerCheck>();
            farms[i].AddComponent<TriggerCheckHarvester>();
            farms[i].AddComponent<ProgressTrack>();
        }
        Terrain terrain = Make("Terrain", x: -100, z: -100).AddComponent<Terrain>();
        terrain.terrainData = new TerrainData { alphamapWidth = 100, alphamapHeight = 100, alphamapLayers = 4, size = new Vector3(200, 10, 200) };
        GameObject splat = Make("Splat", y: -50);
        GameObject trail = Make("Trail", y: -50);
        trail.AddComponent<TrailRenderer>().enabled = false;

        GameObject tractor = Vehicle("Tractor");
        tractor.tag = "Tractor";
        GameObject plougher = Make("Plough", tractor.transform, 0, 0.5f, -3);
        plougher.AddComponent<Animator>();
        GameObject[] raycasters = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            raycasters[i] = Make("Raycasters" + i, tractor.transform, active: false);
            GameObject splatter = Make("Splatter", raycasters[i].transform, 0, 0.5f, -2);
            splatter.transform.localRotation = Quaternion.Euler(90, 0, 0);
            RaycasterForSplatter sprayer = splatter.AddComponent<RaycasterForSplatter>();
            sprayer.Splat = splat;
            sprayer.RotationObject = soil;
        }
        GameObject hitch = Make("Hitch", tractor.transform, z: -3.5f);
        GameObject[] implements = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            implements[i] = Make("Implement" + i, x: -9, z: 1.5f, active: false);
            RaycasterForTractor hook = Make("Hook", implements[i].transform, 0, 1, 0.7f).AddComponent<RaycasterForTractor>();
            hook.Tractor = tractor;
            hook.PlougherPosition = hitch.transform;
        }

        GameObject harvester = Vehicle("Harvester");
        harvester.AddComponent<HarvesterTEX>().myTerrain = terrain;
        HarvSection section = Make("HarvSection", harvester.transform).AddComponent<HarvSection>();
        section.Parent = harvester;
        section.TheTrail = trail;
        GameObject pipe = Make("GrainPipe", harvester.transform, 2, 1.5f);
        pipe.transform.localRotation = Quaternion.Euler(0, 90, 0);
        Raycaster grainPipe = pipe.AddComponent<Raycaster>();
        grainPipe.HoseEffect = Make("HoseEffect", pipe.transform);
        grainPipe.Grains = Make("Grains", pipe.transform);
        grainPipe.Hose = Make("Hose", pipe.transform);
        grainPipe.Hose.AddComponent<Animator>();
        grainPipe.GrainsOffload = Make("GrainsOffload", pipe.transform);
        GameObject trailer = Make("Trailer", x: 22, z: 20);
        trailer.tag = "Trailer";
        Box(trailer, new Vector3(0, 1, 0), new Vector3(3, 2, 6));
        Make("DropArea", x: 22, z: 40).tag = "Drop";
        GameObject truck = Vehicle("Truck");

        Make("CarCamera").AddComponent<RCCCarCamera>();
        Make("Skidmarks").AddComponent<RCCSkidmarks>();
        GameObject bot = Make("Bot", x: 50, z: 50);
        bot.AddComponent<NavMeshAgent>();
        bot.AddComponent<bl_RandomBot>();
        GameObject worldSpace = new GameObject("MiniMapWorldSpace", typeof(RectTransform), typeof(bl_WorldSpace));
        ((RectTransform)worldSpace.transform).sizeDelta = new Vector2(200, 200);

        gm.RccCanvas = Make("driving", active: false);
        Transform canvas = gm.RccCanvas.transform;
        gm.Race = Make("Race", canvas);
        gm.Race.AddComponent<Image>();
        gm.Reverse = Make("Reverse", canvas);
        gm.Reverse.AddComponent<Image>();
        gm.GearButton = UiButton("Gear", canvas, gm.ReverseFunc);
        UiButton("Map", canvas, gm.MapAnimFunc);
        UiButton("Pause", canvas, gm.Pause);
        UiButton("Help", canvas, gm.ShowTutorial);
        UiButton("Drop", canvas, gm.DropPlease);
        gm.Buttons = new[] { UiButton("Plough", canvas, gm.PlowAnimation, false), UiButton("Water", canvas, gm.WaterPlease, false),
            UiButton("Seed", canvas, gm.SeedPlease, false), UiButton("Harvest", canvas, gm.HarvestPlease, false) };
        gm.Tutorial = Make("tutorial");
        UiButton("OK", gm.Tutorial.transform, gm.Tuts).tag = "Oaky";
        gm.LevelPausedPanel = Make("paused", active: false);
        UiButton("Resume", gm.LevelPausedPanel.transform, gm.Resume);
        UiButton("Menu", gm.LevelPausedPanel.transform, gm.MainMenu);
        UiButton("Restart", gm.LevelPausedPanel.transform, gm.Restart);
        gm.LevelCompletePanel = Make("complete", active: false);
        UiButton("Next", gm.LevelCompletePanel.transform, gm.Next);
        UiButton("Menu", gm.LevelCompletePanel.transform, gm.MainMenu);
        UiButton("Restart", gm.LevelCompletePanel.transform, gm.Restart);
        gm.Map = Make("MiniMap");
        gm.Map.AddComponent<Animation>();
        gm.Percentage = Make("Percentage");

        gm.Plougher = plougher;
        gm.Vehicles = new[] { tractor, harvester, truck };
        gm.LevelPlacements = Enumerable.Range(0, 8).Select(i => Make("Placement" + i, x: -9 + 2.5f * i, z: 5).transform).ToArray();
        gm.Attachmemnts = implements;
        gm.LevelThings = Enumerable.Range(0, 19).Select(i => Make("LevelThing" + i, active: false)).ToArray();
        gm.Trailthings = Enumerable.Range(0, 4).Select(i => Make("TrailThing" + i, active: false)).ToArray();
        gm.Level4 = Make("Level4", active: false);
        gm.NormalDrive = new Sprite { name = "drive" };
        gm.ReverseDrive = new Sprite { name = "reverse" };
        gm.Home = Make("Home");
        gm.Factory = Make("Factory");
        gm.FarmLand1 = farms[0];
        gm.FarmLand2 = farms[1];
        gm.FarmLand3 = farms[2];
        gm.FArmLand4 = farms[3];
        gm.Raycasters = raycasters;
        return gm;
    }
}
