/*
 * Plays the level through text commands sent to one Transporter, and checks the Gamemanager it
 * loads along with saved prefs, time scale, audio volume and requested scenes. xUnit builds a new
 * instance for each test, so every test gets its own Transporter, and the EngineTest constructor
 * clears the scene and prefs before it runs. Load and WorkField are the shared steps: Load sets
 * prefs before the level starts, and WorkField drives a set pattern over the field. Printing steps
 * are wrapped in Output, either to check the ad message or to keep it out of the test log.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The level, played through the example as a player plays it.</summary>
public class LevelTests : EngineTest
{
    /// <summary>
    /// Gives the commands and holds the loaded Gamemanager; it is fresh for each test.
    /// </summary>
    Transporter player = new Transporter();

    /// <summary>
    /// The prefs must be set before "load" so the level reads them at start. For example, Load(5,
    /// "Money 2000") sends "pref Level 5", then "pref Money 2000", then "load".
    /// </summary>
    Gamemanager Load(int level, params string[] prefs)
    {
        player.Do("pref Level " + level);
        foreach (string pref in prefs)
            player.Do("pref " + pref);
        player.Do("load");
        return player.Game;
    }

    // From the field's west side, lane by lane, with the task on.
    void WorkField(string task)
    {
        player.Do("press " + task);
        // Reads the player car's current x so that the first drive starts from a known x of -9,
        // whichever vehicle the level uses.
        float x = Object.FindObjectOfType<RCCCarCamera>().playerCar.position.x;
        // The first number is the gap from the car to x = -9, so a car at x = 3 gets "drive -12 0
        // 1". The invariant culture keeps "." as the decimal point under any locale.
        player.Do(string.Format(CultureInfo.InvariantCulture, "drive {0} 0 1", -9 - x));
        // There are seven lanes, each joined to the next by the short "drive 2 0 1" step.
        for (int lane = 0; lane < 7; lane++)
        {
            // Even lanes use +5 and odd lanes use -5, so the car runs back and forth across the
            // field.
            player.Do(lane % 2 == 0 ? "drive 0 5 6" : "drive 0 -5 6");
            player.Do("drive 2 0 1");
        }
    }

    [Fact]
    public void LoadSetsUpTheLevelsFarmVehicleAndButton()
    {
        // Captured so the interstitial ad line printed during load can be checked below.
        string printed = Output(() => Load(9));
        Gamemanager gm = player.Game;
        Assert.True(gm.FarmLand2.activeSelf);
        Assert.False(gm.FarmLand1.activeSelf);
        Assert.True(gm.Vehicles[1].activeSelf);
        Assert.False(gm.Vehicles[0].activeSelf);
        // Level 9 puts the second vehicle at placement 2. The check for level 7 below uses
        // placement 6 with the first vehicle.
        Assert.Equal(gm.LevelPlacements[2].position, gm.Vehicles[1].transform.position);
        RCCCarCamera camera = Object.FindObjectOfType<RCCCarCamera>();
        Assert.Same(gm.Vehicles[1].transform, camera.playerCar);
        Assert.Equal(2, camera.heightOffset);
        Assert.True(gm.Buttons[3].activeInHierarchy);
        Assert.True(gm.LevelThings[7].activeSelf);
        Assert.False(gm.Home.activeSelf);
        Assert.Contains("Ad: interstitial interstitial-unit shown", printed);
        gm = Load(7);
        Assert.True(gm.Raycasters[1].activeSelf);
        Assert.False(gm.Raycasters[0].activeSelf);
        Assert.False(gm.Factory.activeSelf);
        Assert.Equal(gm.LevelPlacements[6].position, gm.Vehicles[0].transform.position);
        Assert.True(gm.Attachmemnts[2].activeSelf);
        Assert.True(gm.Buttons[2].activeInHierarchy);
    }

    [Fact]
    public void LevelOneOpensOnTheTutorialThatOkClosesAndHelpReopensFrozen()
    {
        Gamemanager gm = Load(1);
        Assert.True(gm.Tutorial.activeSelf);
        // While the tutorial is showing, a button can be used exactly when its tag is "Oaky";
        // every other button is disabled.
        Assert.All(Object.FindObjectsOfType(typeof(Button)), b => Assert.Equal(((Button)b).gameObject.tag == "Oaky", ((Button)b).interactable));
        player.Do("press OK");
        Assert.False(gm.Tutorial.activeSelf);
        Assert.True(gm.Buttons[0].activeInHierarchy);
        Assert.True(gm.GearButton.GetComponent<Button>().interactable);
        // Help reopens the tutorial and freezes time, and it also hides the action button and
        // locks the gear button again.
        player.Do("press Help");
        Assert.True(gm.Tutorial.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(gm.Buttons[0].activeSelf);
        Assert.False(gm.GearButton.GetComponent<Button>().interactable);
    }

    [Fact]
    public void HelpThenOkBringsBackTheLevelsOwnActionButton()
    {
        Gamemanager gm = Load(2);
        player.Do("press Help");
        player.Do("press OK");
        // After OK, level 2 shows its own button 2 and not button 1, the one that level 1 showed.
        Assert.True(gm.Buttons[2].activeSelf);
        Assert.False(gm.Buttons[1].activeSelf);
    }

    [Fact]
    public void TaskButtonsSwitchAndThePloughAnimatesOnlyInTheField()
    {
        Gamemanager gm = Load(6);
        Animator plough = gm.Plougher.GetComponent<Animator>();
        player.Do("press Plough");
        // The counter goes up when the button is pressed, but the animation stays off until the
        // vehicle drives into the field.
        Assert.Equal(1, gm.PloughAnimCounter);
        Assert.False(plough.GetBool("plough"));
        player.Do("drive 0 5 2");
        Assert.True(plough.GetBool("plough"));
        player.Do("drive 0 -5 2");
        player.Do("press Plough");
        player.Do("wait 0.02");
        // The second press turns the counter back to 0 and stops the animation. It is checked
        // after a short wait.
        Assert.Equal(0, gm.PloughAnimCounter);
        Assert.False(plough.GetBool("plough"));
        // The vehicle is now back where it started, outside the field, so pressing again does not
        // start the animation.
        player.Do("press Plough");
        Assert.False(plough.GetBool("plough"));
        // Drop turns on and off the same way, as DropCount shows going 1, then 0.
        player.Do("press Drop");
        Assert.Equal(1, gm.DropCount);
        player.Do("press Drop");
        Assert.Equal(0, gm.DropCount);
    }

    [Fact]
    public void FieldCoverageCountsWithATaskOnInTheFieldAndEachCellOnce()
    {
        Load(2);
        ProgressTrack track = Object.FindObjectOfType<ProgressTrack>();
        player.Do("drive 0 5 6");
        // Driving with no task on counts nothing.
        Assert.Equal(0, track.Percentage);
        player.Do("press Seed");
        player.Do("drive 2 0 1");
        // The sideways step with Seed on still counts nothing.
        Assert.Equal(0, track.Percentage);
        player.Do("drive 0 -5 6");
        // One full lane counts for 10 percent.
        Assert.Equal(10, track.Percentage);
        player.Do("drive 0 5 6");
        // Driving the same lane again adds nothing, because each cell counts once.
        Assert.Equal(10, track.Percentage);
    }

    [Fact]
    public void FinishingFarmOnesLastLevelAddsToTheMoneyAndUnlocksFarmTwo()
    {
        // Prefs start empty, so money starts at 2000 here. Finishing adds 500 to make 2500, and XP
        // goes from 0 to 600.
        Gamemanager gm = Load(5, "Money 2000");
        string printed = Output(() => WorkField("Drop"));
        Assert.True(gm.LevelCompletePanel.activeSelf);
        Assert.False(gm.RccCanvas.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(2500, PlayerPrefs.GetInt("Money"));
        Assert.Equal(600, PlayerPrefs.GetInt("XP"));
        // Finishing level 5 unlocks level 6 and marks the first farm as done.
        Assert.Equal(1, PlayerPrefs.GetInt("Level6"));
        Assert.Equal(1, PlayerPrefs.GetInt("FarmOneCompleted"));
        Assert.Contains("Ad: interstitial interstitial-unit shown", printed);
    }

    [Fact]
    public void FarmFourIsCompletedOnLevelTwentyNotNineteen()
    {
        Gamemanager gm = Load(19);
        Output(() => WorkField("Harvest"));
        Assert.True(gm.LevelCompletePanel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Level20"));
        // Level 19 unlocks level 20 but leaves the fourth farm marked as not done.
        Assert.Equal(0, PlayerPrefs.GetInt("FarmFourCompleted"));
        // Loading level 20 in the same test replaces the current level.
        gm = Load(20);
        WorkField("Drop");
        Assert.True(gm.LevelCompletePanel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("FarmFourCompleted"));
    }

    [Fact]
    public void HarvesterLaysATrailWhileHarvestingForwardAndLeavesItOnReverse()
    {
        Gamemanager gm = Load(4);
        // Output only stops these steps from printing to the test log.
        Output(() => player.Do("press Harvest"));
        Output(() => player.Do("drive 0 5 2"));
        // Takes the most recently made object named "Trail", which is the one the harvesting run
        // created.
        GameObject trail = GameObject.All.Last(g => g.name == "Trail");
        Assert.Same(gm.Vehicles[1].transform, trail.transform.parent);
        Assert.True(trail.GetComponent<TrailRenderer>().enabled);
        Assert.True(Object.FindObjectOfType<ProgressTrack>().PercentageCrops > 0);
        Output(() => player.Do("drive 0 -5 0.2"));
        // A short reverse clears the trail's parent, so the trail stays where it was dropped.
        Assert.Null(trail.transform.parent);
        Vector3 left = trail.transform.position;
        Output(() => player.Do("drive 0 5 1"));
        // Once dropped, the trail does not follow the harvester when it drives forward again.
        Assert.Equal(left, trail.transform.position);
    }

    [Fact]
    public void MapButtonShowsThenHidesTheMap()
    {
        Animation map = Load(2).Map.GetComponent<Animation>();
        player.Do("press Map");
        Assert.True(map.IsPlaying("Show"));
        player.Do("press Map");
        // The Hide check comes after a short wait following the second press.
        player.Do("wait 0.02");
        Assert.True(map.IsPlaying("Hide"));
    }

    [Fact]
    public void GearButtonSwitchesThePedalsAndSprite()
    {
        Gamemanager gm = Load(2);
        player.Do("press Gear");
        Assert.False(gm.Race.activeSelf);
        Assert.True(gm.Reverse.activeSelf);
        // The sprite swaps between ReverseDrive and NormalDrive, matching which pedal object is
        // showing.
        Assert.Same(gm.ReverseDrive, gm.GearButton.GetComponent<Image>().sprite);
        player.Do("press Gear");
        player.Do("wait 0.02");
        Assert.True(gm.Race.activeSelf);
        Assert.False(gm.Reverse.activeSelf);
        Assert.Same(gm.NormalDrive, gm.GearButton.GetComponent<Image>().sprite);
    }

    [Fact]
    public void ControlsSettingIsSetOnTheVehicle()
    {
        RCCCarControllerV2 car = Load(2, "Controls 2").Vehicles[0].GetComponent<RCCCarControllerV2>();
        // The control setting shows on the car only after a wait. A pref changed in the middle of
        // the level is also picked up after the next wait.
        player.Do("wait 0.02");
        Assert.True(car.useAccelerometerForSteer);
        Assert.False(car.steeringWheelControl);
        player.Do("pref Controls 1");
        player.Do("wait 0.02");
        Assert.False(car.useAccelerometerForSteer);
        Assert.True(car.steeringWheelControl);
    }

    [Fact]
    public void PauseFreezesAndMutesAndResumeRestores()
    {
        Gamemanager gm = Load(2);
        player.Do("press Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(gm.LevelPausedPanel.activeSelf);
        Assert.False(gm.RccCanvas.activeSelf);
        Vector3 at = gm.Vehicles[0].transform.position;
        // With time scale at 0, a drive command does not move the vehicle.
        player.Do("drive 0 5 1");
        Assert.Equal(at, gm.Vehicles[0].transform.position);
        player.Do("press Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Assert.False(gm.LevelPausedPanel.activeSelf);
        Assert.True(gm.RccCanvas.activeSelf);
    }

    [Fact]
    public void MenuNextAndRestartAskForTheirScenes()
    {
        Gamemanager gm = Load(2);
        player.Do("press Pause");
        player.Do("press Menu");
        // Each button records the scene it asks for, and the test reads it back from
        // SceneManager.requestedScene.
        Assert.Equal("0", SceneManager.requestedScene);
        player.Do("press Restart");
        Assert.Equal("Transporter", SceneManager.requestedScene);
        // Called directly so the Next button can be reached without playing the level through.
        gm.LevelComplete();
        player.Do("press Next");
        Assert.Equal("MENU", SceneManager.requestedScene);
        Assert.Equal(1, Gamemanager.Next_int);
    }
}
