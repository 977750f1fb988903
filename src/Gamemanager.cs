/*
 * Sets up and runs one farming level chosen by the saved "Level" preference. Awake picks which
 * farmland, raycaster and home or factory objects are active, and Start places the matching
 * vehicle, task button and attachments, points the RCC camera at it and opens the tutorial on
 * level 1. UI buttons call small methods that only increment counters. Update reads those counters
 * every frame to drive the map animation, the drive or reverse display and the plough animator,
 * and wraps each one back to 0 once it passes 1. When the ProgressTrack found in Start passes 60
 * percent, Update calls LevelComplete once, which pays money, records XP and unlocks the next
 * level in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


    /// <summary>
    /// Arrays such as Vehicles, Buttons, LevelPlacements, Raycasters and LevelThings are indexed
    /// with fixed numbers, so their inspector order must match those indices. For example
    /// LevelThings needs at least 19 entries because index 18 is used, LevelPlacements needs 8, and
    /// Buttons needs 4.
    /// </summary>
    public class Gamemanager : MonoBehaviour
    {
        public GameObject Plougher;
        /// <summary>
        /// Taken from Plougher in Start; Update sets its "plough" bool from PloughAnimCounter.
        /// </summary>
        Animator Plough;
        /// <summary>
        /// Press counter used as a toggle: PlowAnimation adds 1 and Update wraps any value above 1
        /// back to 0.
        /// </summary>
        public int PloughAnimCounter;
        /// <summary>
        /// SeedCount, WaterCount, HarvestCount and DropCount follow the same 0/1 wrap and are reset
        /// in Start; this class only increments and wraps them and never reads their value
        /// otherwise.
        /// </summary>
        public int SeedCount;
        public int WaterCount;
        public int HarvestCount;
        public int DropCount;
        public GameObject[] Vehicles;
        /// <summary>
        /// Assigned in Start for the current level. Update reads its RCCCarControllerV2 every
        /// frame, so Start must have assigned it, and only levels 1 to 20 have a block that does.
        /// </summary>
        GameObject SelectedVehicle;
        public Transform[] LevelPlacements;
        public GameObject[] Attachmemnts;
        public GameObject[] LevelThings;
        public GameObject[] Buttons;
        public GameObject Level4;
        public GameObject LevelCompletePanel;
        public GameObject LevelPausedPanel;
        public GameObject RccCanvas;
        /// <summary>
        /// Static, so it keeps its value across scene loads; Next sets it to 1, and this class
        /// never reads it.
        /// </summary>
        public static int Next_int;
        public GameObject Race;
        public GameObject Reverse;
        /// <summary>
        /// 0 shows the forward (Race) control and 1 shows Reverse; ReverseFunc adds 1, and Update
        /// wraps 2 back to 0.
        /// </summary>
        int ReverseFuncCount;
        public Sprite NormalDrive;
        public Sprite ReverseDrive;
        public GameObject GearButton;
        /// <summary>
        /// Found once in Start; Update reads its Percentage and PercentageCrops to decide
        /// completion.
        /// </summary>
        ProgressTrack track;
        public GameObject[] Trailthings;
        public GameObject Home;
        public GameObject Factory;
        /// <summary>
        /// Map press counter: 1 means shown and 0 means hidden, wrapped by Update like the other
        /// counters.
        /// </summary>
        int MapAnimFunctionCount;
        public GameObject Map;
        /// <summary>
        /// Stays true after Show, so Hide plays once when the count drops to 0 instead of on every
        /// frame at 0.
        /// </summary>
        bool MapOn;
        public GameObject Tutorial;
        public GameObject FarmLand1;
        public GameObject FarmLand2;
        public GameObject Percentage;
        public GameObject FarmLand3;
        public GameObject FArmLand4;
        public GameObject[] Raycasters;
        /// <summary>
        /// Set only by Tuts, so it is still false when Start runs on a fresh scene load.
        /// </summary>
        bool TutsOnce;
        /// <summary>
        /// Level cached in Awake; the raycaster choice and the tutorial methods use it, while most
        /// other code rereads PlayerPrefs directly.
        /// </summary>
        int LevelGame;
        /// <summary>
        /// Lets LevelComplete run only once per scene, even though the completion check repeats
        /// every frame.
        /// </summary>
        bool ScoreOnce;
        /// <summary>
        /// Runs before Start, so the scenery and props for the level are in place before the
        /// vehicle is positioned. A missing "Level" key reads as 0 and falls into the first range.
        /// </summary>
        private void Awake()
        {
            MapAnimFunctionCount = 0;
            LevelGame = PlayerPrefs.GetInt("Level");
            Tutorial.SetActive(false);
            // Ranges of five levels each pick one of four farmlands. For example, level 7 falls in
            // 6 to 10 and shows only FarmLand2, while level 16 or higher shows only FArmLand4.
            if (PlayerPrefs.GetInt("Level") < 6)
            {
                FarmLand1.SetActive(true);
                FarmLand2.SetActive(false);
                FarmLand3.SetActive(false);
                FArmLand4.SetActive(false);
            }

            else if (PlayerPrefs.GetInt("Level") >= 6 && PlayerPrefs.GetInt("Level") < 11)
            {
                FarmLand1.SetActive(false);
                FarmLand2.SetActive(true);
                FarmLand3.SetActive(false);
                FArmLand4.SetActive(false);
            }
            else if (PlayerPrefs.GetInt("Level") > 10 && PlayerPrefs.GetInt("Level") < 16)
            {
                FarmLand3.SetActive(true);
                FarmLand2.SetActive(false);
                FarmLand1.SetActive(false);
                FArmLand4.SetActive(false);
            }
            else if (PlayerPrefs.GetInt("Level") > 15)
            {
                FarmLand3.SetActive(false);
                FarmLand2.SetActive(false);
                FarmLand1.SetActive(false);
                FArmLand4.SetActive(true);
            }

            //Raycasters
            if (LevelGame == 1 || LevelGame == 6 || LevelGame == 11 || LevelGame == 16)
            {
                // Each farm spans five levels. The first three positions in a block, such as
                // levels 11, 12 and 13, each enable exactly one raycaster and hide the Factory.
                // Levels in positions 4 and 5 leave the raycasters as the scene has them.
                Raycasters[0].SetActive(true);
                Raycasters[1].SetActive(false);
                Raycasters[2].SetActive(false);
                Factory.SetActive(false);
            }
            else if (LevelGame == 2 || LevelGame ==7 || LevelGame == 12 || LevelGame == 17)
            {

                Raycasters[0].SetActive(false);
                Raycasters[1].SetActive(true);
                Raycasters[2].SetActive(false);
                Factory.SetActive(false);
            }

            else if (LevelGame == 3 || LevelGame == 8 || LevelGame == 13 || LevelGame == 18)
            {
                Raycasters[0].SetActive(false);
                Raycasters[1].SetActive(false);
                Raycasters[2].SetActive(true);
                Factory.SetActive(false);
            }


            //Showing factory on certain levels
            if (LevelGame == 4 || LevelGame == 9 || LevelGame == 14 || LevelGame == 19)
            {
                // Position 4 hides both Home and Factory, and position 5 hides Home and shows
                // Factory. Positions 1 to 3 leave Home untouched.
                Home.SetActive(false);
                Factory.SetActive(false);
            }
            else if (LevelGame == 5 || LevelGame == 10 || LevelGame == 15 || LevelGame == 20)
            {
                Home.SetActive(false);
                Factory.SetActive(true);
            }

            // Extra props for single levels. Start activates Level4, LevelThings[7] and
            // LevelThings[17] again for the same levels, but LevelThings[12] for level 14 is set
            // only here.
            if (PlayerPrefs.GetInt("Level") == 4)
            {
                Level4.SetActive(true);
            }
            if (PlayerPrefs.GetInt("Level") == 14)
            {
                LevelThings[12].SetActive(true);
            }
            if (PlayerPrefs.GetInt("Level") == 19)
            {
                LevelThings[17].SetActive(true);
            }
            if (PlayerPrefs.GetInt("Level") == 9)
            {
                LevelThings[7].SetActive(true);
            }
            if (PlayerPrefs.GetInt("Level") == 5|| PlayerPrefs.GetInt("Level") == 10 || PlayerPrefs.GetInt("Level") == 15 || PlayerPrefs.GetInt("Level") == 20)
            {
                Factory.SetActive(true);
                Home.SetActive(false);
            }
        }
        /// <summary>
        /// Runs after every Awake. It resets the per-scene state, configures the vehicle for the
        /// saved level, and ends by asking GoogleMobileAdsScript for an interstitial.
        /// </summary>
        void Start()
        {
            // Level 1 opens with the tutorial: every active Button is made non-interactable and
            // only the one tagged "Oaky" is re-enabled, so it is the only usable control until
            // Tuts reverses this. Other levels show the driving canvas straight away.
            if (PlayerPrefs.GetInt("Level") == 1)
            {
                Tutorial.SetActive(true);
                Percentage.SetActive(false);
                // FindObjectsOfType without extra arguments returns only active objects, so
                // Buttons under inactive parents are not switched off here.
                Button[] AllButtons = FindObjectsOfType(typeof(Button)) as Button[];
                foreach (Button SceneItem in AllButtons)
                {
                    SceneItem.interactable = false;
                }
                GameObject.FindGameObjectWithTag("Oaky").GetComponent<Button>().interactable = true;
            }
            else
                RccCanvas.SetActive(true);

            // Time and volume are restored because Pause and LevelComplete set them to 0, and both
            // Time.timeScale and AudioListener.volume are static and persist across scene loads.
            ScoreOnce = true;
            ReverseFuncCount = 0;

            LevelCompletePanel.SetActive(false);
            LevelPausedPanel.SetActive(false);

            AudioListener.volume = 1;
            Time.timeScale = 1;

            // Plougher must have an Animator, because Update uses Plough every frame.
            Plough = Plougher.GetComponent<Animator>();
            PloughAnimCounter = 0;
            SeedCount = 0;
            WaterCount = 0;
            HarvestCount = 0;
            DropCount = 0;
            // Update dereferences track every frame, so a ProgressTrack must exist in the scene.
            track = FindObjectOfType<ProgressTrack>();

            // Each level picks a vehicle, a spawn point in LevelPlacements and a task button.
            // Position 4 levels use Vehicles[1] with Buttons[3], position 5 levels use Vehicles[2]
            // with no task button, and the rest use Vehicles[0]. For example, level 12 uses
            // Vehicles[0] at LevelPlacements[3] with Buttons[2].
            if (PlayerPrefs.GetInt("Level") == 1)
            {
                SelectedVehicle = Vehicles[0];
                SelectedVehicle.SetActive(true);
                // TutsOnce is false here on a fresh load, so Buttons[0] is not shown on level 1
                // until Tuts runs.
                if (TutsOnce)
                    Buttons[0].SetActive(true);
                SelectedVehicle.transform.position = LevelPlacements[0].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[0].transform.rotation;
                // Every level block assigns the chosen vehicle as the RCC camera's target after
                // placing or activating it.
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;
                Trailthings[0].SetActive(true);
                Trailthings[1].SetActive(true);
                LevelThings[0].SetActive(true);
            }
            if (PlayerPrefs.GetInt("Level") == 3)
            {
                SelectedVehicle = Vehicles[0];
                SelectedVehicle.SetActive(true);
                Buttons[1].SetActive(true);
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;
                SelectedVehicle.transform.position = LevelPlacements[0].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[0].transform.rotation;
                Attachmemnts[1].SetActive(true);

                LevelThings[1].SetActive(true);
            }
            if (PlayerPrefs.GetInt("Level") == 2)
            {
                SelectedVehicle = Vehicles[0];
                SelectedVehicle.SetActive(true);
                Buttons[2].SetActive(true);
                SelectedVehicle.transform.position = LevelPlacements[0].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[0].transform.rotation;
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;
                Attachmemnts[2].SetActive(true);

                LevelThings[2].SetActive(true);
                Trailthings[2].SetActive(true);
                Trailthings[3].SetActive(true);
            }
            if (PlayerPrefs.GetInt("Level") == 4)
            {
                SelectedVehicle = Vehicles[1];
                Level4.SetActive(true);
                SelectedVehicle.SetActive(true);
                Buttons[3].SetActive(true);
                SelectedVehicle.transform.position = LevelPlacements[2].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[2].transform.rotation;
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;
                // heightOffset is set to 2 only for the Vehicles[1] levels 4, 9, 14 and 19; other
                // levels keep the camera's own value.
                FindObjectOfType<RCCCarCamera>().heightOffset = 2;
            }
            if(PlayerPrefs.GetInt("Level") == 9)
            {
                // Level 9 repeats the level 4 vehicle setup but keeps the Level4 object off.
                Level4.SetActive(false);
                SelectedVehicle = Vehicles[1];
                SelectedVehicle.SetActive(true);
                Buttons[3].SetActive(true);
                SelectedVehicle.transform.position = LevelPlacements[2].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[2].transform.rotation;
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;
                FindObjectOfType<RCCCarCamera>().heightOffset = 2;
                LevelThings[7].SetActive(true);
            }
            if (PlayerPrefs.GetInt("Level") == 5)
            {
                SelectedVehicle = Vehicles[2];
                SelectedVehicle.SetActive(true);
                SelectedVehicle.transform.position = LevelPlacements[1].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[1].transform.rotation;
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;
                LevelThings[3].SetActive(true);
            }
            if (PlayerPrefs.GetInt("Level") == 6)
            {
                SelectedVehicle = Vehicles[0];
                Buttons[0].SetActive(true);
                SelectedVehicle.SetActive(true);
                SelectedVehicle.transform.position = LevelPlacements[6].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[6].transform.rotation;
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;
                Attachmemnts[0].SetActive(true);
                LevelThings[4].SetActive(true);
            }
            if (PlayerPrefs.GetInt("Level") == 8)
            {
                SelectedVehicle = Vehicles[0];
                Buttons[1].SetActive(true);
                SelectedVehicle.SetActive(true);
                SelectedVehicle.transform.position = LevelPlacements[6].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[6].transform.rotation;
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;
                Attachmemnts[1].SetActive(true);
                LevelThings[6].SetActive(true);
            }
            if (PlayerPrefs.GetInt("Level") == 7)
            {
                SelectedVehicle = Vehicles[0];
                Buttons[2].SetActive(true);
                SelectedVehicle.SetActive(true);
                SelectedVehicle.transform.position = LevelPlacements[6].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[6].transform.rotation;
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;
                Attachmemnts[2].SetActive(true);

                LevelThings[5].SetActive(true);
            }

            if (PlayerPrefs.GetInt("Level") == 10)
            {
                SelectedVehicle = Vehicles[2];
                SelectedVehicle.SetActive(true);
                SelectedVehicle.transform.position = LevelPlacements[1].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[1].transform.rotation;
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;
                LevelThings[8].SetActive(true);
            }

            if (PlayerPrefs.GetInt("Level") == 11)
            {
                SelectedVehicle = Vehicles[0];
                SelectedVehicle.SetActive(true);
                Buttons[0].SetActive(true);
                SelectedVehicle.transform.position = LevelPlacements[3].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[3].transform.rotation;
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;
                LevelThings[9].SetActive(true);
            }
            if (PlayerPrefs.GetInt("Level") == 12)
            {
                SelectedVehicle = Vehicles[0];
                SelectedVehicle.SetActive(true);
                Buttons[2].SetActive(true);
                SelectedVehicle.transform.position = LevelPlacements[3].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[3].transform.rotation;
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;

                LevelThings[10].SetActive(true);
            }
            if (PlayerPrefs.GetInt("Level") == 13)
            {
                SelectedVehicle = Vehicles[0];
                Buttons[1].SetActive(true);
                SelectedVehicle.SetActive(true);
                SelectedVehicle.transform.position = LevelPlacements[3].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[3].transform.rotation;
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;

                LevelThings[11].SetActive(true);
            }
            if (PlayerPrefs.GetInt("Level") == 14)
            {
                SelectedVehicle = Vehicles[1];
                SelectedVehicle.SetActive(true);
                Buttons[3].SetActive(true);
                SelectedVehicle.transform.position = LevelPlacements[4].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[4].transform.rotation;
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;
                FindObjectOfType<RCCCarCamera>().heightOffset = 2;
            }

            if (PlayerPrefs.GetInt("Level") == 15)
            {
                SelectedVehicle = Vehicles[2];
                SelectedVehicle.SetActive(true);
                SelectedVehicle.transform.position = LevelPlacements[5].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[5].transform.rotation;
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;
                LevelThings[13].SetActive(true);
            }

            if (PlayerPrefs.GetInt("Level") == 16)
            {
                SelectedVehicle = Vehicles[0];
                SelectedVehicle.SetActive(true);
                Buttons[0].SetActive(true);

                SelectedVehicle.transform.position = LevelPlacements[7].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[7].transform.rotation;
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;
                LevelThings[14].SetActive(true);
            }
            if (PlayerPrefs.GetInt("Level") == 17)
            {
                SelectedVehicle = Vehicles[0];
                Buttons[2].SetActive(true);
                SelectedVehicle.SetActive(true);
                SelectedVehicle.transform.position = LevelPlacements[7].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[7].transform.rotation;
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;
                LevelThings[15].SetActive(true);
            }
            if (PlayerPrefs.GetInt("Level") == 18)
            {
                SelectedVehicle = Vehicles[0];
                Buttons[1].SetActive(true);
                SelectedVehicle.SetActive(true);
                SelectedVehicle.transform.position = LevelPlacements[7].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[7].transform.rotation;
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;
                LevelThings[16].SetActive(true);
            }
            if (PlayerPrefs.GetInt("Level") == 19)
            {
                SelectedVehicle = Vehicles[1];
                LevelThings[17].SetActive(true);
                SelectedVehicle.SetActive(true);
                Buttons[3].SetActive(true);
                SelectedVehicle.transform.position = LevelPlacements[4].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[4].transform.rotation;
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;
                FindObjectOfType<RCCCarCamera>().heightOffset = 2;
            }
            if (PlayerPrefs.GetInt("Level") == 20)
            {
                SelectedVehicle = Vehicles[2];
                SelectedVehicle.SetActive(true);
                SelectedVehicle.transform.position = LevelPlacements[7].transform.position;
                SelectedVehicle.transform.rotation = LevelPlacements[7].transform.rotation;
                FindObjectOfType<RCCCarCamera>().playerCar = SelectedVehicle.transform;
                LevelThings[18].SetActive(true);
            }
            // Requested on every level load, and again from Update when the level completes.
            GoogleMobileAdsScript.Instance.ShowInterstitial();
        }

        // Update is called once per frame
        void Update()
        {
            // One MapAnimFunc call makes the count 1, so Show plays and MapOn becomes true; Show
            // is replayed each frame while the count stays 1. A second call makes it 2, which
            // matches neither branch and is wrapped to 0 below, so Hide plays on the next frame
            // and clears MapOn.
            if (MapAnimFunctionCount == 0)
            {
                if (MapOn)
                {
                    Map.GetComponent<Animation>().Play("Hide");
                    MapOn = false;
                }
            }
            else if (MapAnimFunctionCount == 1)
            {
                Map.GetComponent<Animation>().Play("Show");
                MapOn = true;
            }
            if (MapAnimFunctionCount > 1)
            {
                MapAnimFunctionCount = 0;
            }

            #region Controls Settings

            // The steering mode is reread every frame, so a changed "Controls" value applies on
            // the next frame. 0 uses neither accelerometer nor steering wheel, 1 uses the steering
            // wheel and 2 uses the accelerometer; other values leave the controller as it was.
            if (PlayerPrefs.GetInt("Controls") == 0)
            {
                SelectedVehicle.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
                SelectedVehicle.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;

            }
            else if (PlayerPrefs.GetInt("Controls") == 1)
            {
                SelectedVehicle.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
                SelectedVehicle.GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
            }
            else if (PlayerPrefs.GetInt("Controls") == 2)
            {
                SelectedVehicle.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
                SelectedVehicle.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
            }
            #endregion

            // One ReverseFunc call makes the count 1 and shows Reverse with the ReverseDrive
            // sprite. A second call makes it 2, which is reset to 0, and Race and NormalDrive
            // return on the next frame. Both each GameObject and its Image are switched.
            if (ReverseFuncCount == 0)
            {
                Race.SetActive(true);
                Reverse.SetActive(false);
                Race.GetComponent<Image>().enabled = true;
                Reverse.GetComponent<Image>().enabled = false;
                GearButton.GetComponent<Image>().sprite = NormalDrive;
            }
            else if (ReverseFuncCount == 1)
            {
                Race.SetActive(false);
                Reverse.SetActive(true);
                Reverse.GetComponent<Image>().enabled = true;
                Race.GetComponent<Image>().enabled = false;
                GearButton.GetComponent<Image>().sprite = ReverseDrive;
            }
            if (ReverseFuncCount > 1)
            {
                ReverseFuncCount = 0;
            }


            // At 0 the plough animation stops. At a non-zero count it starts only if the
            // TriggerCheck found in the scene has PerformFunction set; otherwise the bool keeps
            // its previous value. A count of 2 can still set it true in this frame before the
            // wrap, and the next frame clears it.
            if (PloughAnimCounter == 0)
            {
                Plough.SetBool("plough", false);
            }
            else if (FindObjectOfType<TriggerCheck>().PerformFunction)
            {
                Plough.SetBool("plough", true);
            }
            if (PloughAnimCounter > 1)
            {
                PloughAnimCounter = 0;
            }


            // Only the wrap happens here; these counters flip between 0 and 1 as their methods are
            // called, and this class never reads that value.
            if (SeedCount > 1)
            {
                SeedCount = 0;
            }

            if (WaterCount > 1)
            {
                WaterCount = 0;
            }

            if (HarvestCount > 1)
            {
                HarvestCount = 0;
            }
            if (DropCount > 1)
            {
                DropCount = 0;
            }

            // Either ProgressTrack percentage must exceed 60; exactly 60 is not enough.
            // LevelComplete sets Time.timeScale to 0, but Update keeps running while time is
            // frozen, so ScoreOnce stops the payout from repeating every frame.
            if (track.Percentage > 60 || track.PercentageCrops > 60)
            {
                if (ScoreOnce)
                {
                    LevelComplete();
                    ScoreOnce = false;
                    // Second interstitial request of the level, made after the completion panel is
                    // shown.
                    GoogleMobileAdsScript.Instance.ShowInterstitial();
                }
            }
        }

        /// <summary>
        /// Called from the UI. It only increments, and Update acts on the count and wraps it.
        /// SeedPlease, WaterPlease, HarvestPlease and DropPlease work the same way for their own
        /// counters.
        /// </summary>
        public void PlowAnimation()
        {
            PloughAnimCounter++;
        }

        public void SeedPlease()
        {
            SeedCount++;
        }

        public void WaterPlease()
        {
            WaterCount++;
        }

        public void HarvestPlease()
        {
            HarvestCount++;
        }

        public void DropPlease()
        {
            DropCount++;
        }

        /// <summary>
        /// Freezes time-scaled updates and mutes all audio through the static AudioListener volume;
        /// Resume sets both back to 1.
        /// </summary>
        public void Pause()
        {
            Time.timeScale = 0;
            AudioListener.volume = 0;
            LevelPausedPanel.SetActive(true);
            RccCanvas.SetActive(false);
        }

        public void Resume()
        {
            Time.timeScale = 1;
            AudioListener.volume = 1;
            LevelPausedPanel.SetActive(false);
            RccCanvas.SetActive(true);
        }

        /// <summary>
        /// Loads by build index 0, while Next and Restart load scenes by name.
        /// </summary>
        public void MainMenu()
        {
            SceneManager.LoadScene(0);
        }

        public void Next()
        {
            SceneManager.LoadScene("MENU");
            // This is set after the LoadScene call, but LoadScene completes on the next frame and
            // the static field survives the load.
            Next_int = 1;
        }
        /// <summary>
        /// Loading a scene that holds this component reruns Awake and Start, which rebuild the
        /// level from PlayerPrefs.
        /// </summary>
        public void Restart()
        {
            SceneManager.LoadScene("Transporter");
        }

        /// <summary>
        /// Each call flips the gear display through the counter wrap in Update.
        /// </summary>
        public void ReverseFunc()
        {
            ReverseFuncCount++;
        }

        /// <summary>
        /// Called once from Update. Money grows by 500 each time, so 1200 becomes 1700, while XP is
        /// overwritten with a fixed value per level instead of being added to; finishing level 6
        /// sets XP to 700 whatever it was. Levels 1 to 19 also set the next level's unlock key,
        /// such as "Level7" after level 6.
        /// </summary>
        public void LevelComplete()
        {
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 500);
            RccCanvas.SetActive(false);
            LevelCompletePanel.SetActive(true);
            AudioListener.volume = 0;
            // Resume does not undo this freeze and mute; Start restores both when a scene holding
            // this component loads.
            Time.timeScale = 0;
            
                // XP steps by 100 per level, except from level 2 to level 3, where it goes from
                // 200 to 400. Level 20 changes neither XP nor any unlock key.
                if (PlayerPrefs.GetInt("Level") == 1)
                {
                    PlayerPrefs.SetInt("XP", 100);
                    PlayerPrefs.SetInt("Level2", 1);

                    
                }
                else if (PlayerPrefs.GetInt("Level") == 2)
                {
                    PlayerPrefs.SetInt("XP", 200);
                    PlayerPrefs.SetInt("Level3", 1);
                }
                else if (PlayerPrefs.GetInt("Level") == 3)
                {
                    PlayerPrefs.SetInt("XP", 400);
                    PlayerPrefs.SetInt("Level4", 1);
                }
                else if (PlayerPrefs.GetInt("Level") == 4)
                {
                    PlayerPrefs.SetInt("XP", 500);
                    PlayerPrefs.SetInt("Level5", 1);
                }
                else if (PlayerPrefs.GetInt("Level") == 5)
                {
                    // Farm one's last level also marks the farm complete.
                    PlayerPrefs.SetInt("Level6", 1);
                    PlayerPrefs.SetInt("XP", 600);
                    PlayerPrefs.SetInt("FarmOneCompleted", 1);


                }
                else if (PlayerPrefs.GetInt("Level") == 6)
                {
                    PlayerPrefs.SetInt("Level7", 1);
                    PlayerPrefs.SetInt("XP", 700);


                }
                else if (PlayerPrefs.GetInt("Level") == 7)
                {
                    PlayerPrefs.SetInt("Level8", 1);
                    PlayerPrefs.SetInt("XP", 800);
                }
                else if (PlayerPrefs.GetInt("Level") == 8)
                {
                    PlayerPrefs.SetInt("Level9", 1);
                    PlayerPrefs.SetInt("XP", 900);
                }
                else if (PlayerPrefs.GetInt("Level") == 9)
                {
                    PlayerPrefs.SetInt("Level10", 1);
                    PlayerPrefs.SetInt("XP", 1000);
                }
                else if (PlayerPrefs.GetInt("Level") == 10)
                {
                    PlayerPrefs.SetInt("FarmTwoCompleted", 1);
                    PlayerPrefs.SetInt("Level11", 1);
                    PlayerPrefs.SetInt("XP", 1100);
                }
                else if (PlayerPrefs.GetInt("Level") == 11)
                {
                    PlayerPrefs.SetInt("Level12", 1);
                    PlayerPrefs.SetInt("XP", 1200);
                }
                else if (PlayerPrefs.GetInt("Level") == 12)
                {
                    PlayerPrefs.SetInt("Level13", 1);
                    PlayerPrefs.SetInt("XP", 1300);
                }
                else if (PlayerPrefs.GetInt("Level") == 13)
                {
                    PlayerPrefs.SetInt("Level14", 1);
                    PlayerPrefs.SetInt("XP", 1400);
                }
                else if (PlayerPrefs.GetInt("Level") == 14)
                {

                    PlayerPrefs.SetInt("Level15", 1);
                    PlayerPrefs.SetInt("XP", 1500);
                }
                else if (PlayerPrefs.GetInt("Level") == 15)
                {
                    PlayerPrefs.SetInt("Level16", 1);
                    PlayerPrefs.SetInt("FarmThreeCompleted", 1);
                    PlayerPrefs.SetInt("XP", 1600);


                }
                else if (PlayerPrefs.GetInt("Level") == 16)
                {
                    PlayerPrefs.SetInt("Level17", 1);

                    PlayerPrefs.SetInt("XP", 1700);


                }
                else if (PlayerPrefs.GetInt("Level") == 17)
                {
                    PlayerPrefs.SetInt("Level18", 1);
                    PlayerPrefs.SetInt("XP", 1800);
                }
                else if (PlayerPrefs.GetInt("Level") == 18)
                {
                    PlayerPrefs.SetInt("Level19", 1);
                    PlayerPrefs.SetInt("XP", 1900);
                }
                else if (PlayerPrefs.GetInt("Level") == 19)
                {
                    PlayerPrefs.SetInt("Level20", 1);
                    PlayerPrefs.SetInt("XP", 2000);

                }
                else if (PlayerPrefs.GetInt("Level") == 20)
                {
                    // Last level of farm four: sets its completion flag.
                    PlayerPrefs.SetInt("FarmFourCompleted", 1);
                }
        }

        /// <summary>
        /// Each call flips the map between shown and hidden through the counter handling in Update.
        /// </summary>
        public void MapAnimFunc()
        {
            MapAnimFunctionCount++;
        }

        /// <summary>
        /// Closes the tutorial and resumes play: the driving canvas returns, time runs again, and
        /// the task button for the level's block position is shown. Position 4 and 5 levels get no
        /// button here; for position 4 the Buttons[3] activated in Start is left as it was.
        /// </summary>
        public void Tuts()
        {
            Tutorial.SetActive(false);
            RccCanvas.SetActive(true);
            Time.timeScale = 1;
            if (LevelGame == 1 || LevelGame == 6 || LevelGame == 11 || LevelGame == 16)
            {
                Buttons[0].SetActive(true);
            }
            else if (LevelGame == 2 || LevelGame == 7 || LevelGame == 12 || LevelGame == 17)
            {
                Buttons[2].SetActive(true);
            }

            else if (LevelGame == 3 || LevelGame == 8 || LevelGame == 13 || LevelGame == 18)
            {
                Buttons[1].SetActive(true);
            }
            TutsOnce = true;
            Percentage.SetActive(true);
            // The search runs after the canvas, task button and Percentage are activated, because
            // FindObjectsOfType returns only active objects; searching first would leave their
            // Buttons non-interactable.
            Button[] AllButtons = FindObjectsOfType(typeof(Button)) as Button[];
            foreach(Button SceneItem in AllButtons)
            {
                SceneItem.interactable = true;
            }
        }

        /// <summary>
        /// Reopens the tutorial during play. It freezes time, hides Percentage and the block's task
        /// button, and locks every active Button except the one tagged "Oaky", as Start does on
        /// level 1. RccCanvas stays active, so its Buttons are locked rather than hidden.
        /// </summary>
        public void ShowTutorial()
        {
            Time.timeScale = 0;
            Tutorial.SetActive(true);
            Percentage.SetActive(false);
            if (LevelGame == 1 || LevelGame == 6 || LevelGame == 11 || LevelGame == 16)
            {
                Buttons[0].SetActive(false);
            }
            else if (LevelGame == 2 || LevelGame == 7 || LevelGame == 12 || LevelGame == 17)
            {
                Buttons[2].SetActive(false);
            }

            else if (LevelGame == 3 || LevelGame == 8 || LevelGame == 13 || LevelGame == 18)
            {
                Buttons[1].SetActive(false);
            }

            Button[] AllButtons = FindObjectsOfType(typeof(Button)) as Button[];
            foreach (Button SceneItem in AllButtons)
            {
                SceneItem.interactable = false;
            }
            // FindGameObjectWithTag searches only active objects, so the tagged button must
            // already be active when this line runs.
            GameObject.FindGameObjectWithTag("Oaky").GetComponent<Button>().interactable = true;
        }
    }
