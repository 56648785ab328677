/*
 * Runs one play session: pause and resume, win and lose, reward-ad revives, scene loads, camera
 * switching and star ratings. Progress lives in PlayerPrefs keys such as "Mission", "MissionWon",
 * "TotalCash" and "StarsFor_N". The static Paused flag is what other scripts check each frame;
 * EnableDisable sets it together with HUD visibility, and ActivateCars switches the vehicle and
 * its input. Awake starts the session paused, and CloseHElpPanel later configures the selected
 * car, has MissionHandler position it and starts GameTimer. Endgame and WinGame both freeze time,
 * hide the HUD and show their panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {


    public UIPanel pause;
    public UIPanel LoseGame;
    public UIPanel Wingame;
    public UILabel MainScore;
    public UIPanel HelpPanel;
    /// <summary>
    /// Static, so every script reads the same flag; Awake sets it back to true on each scene load.
    /// </summary>
    public static bool Paused = true;
    public GameObject[] HudElements;
    public Sounds S;
    public GameObject[] CarsToDisplay;
    public GameObject[] EnemyCarsToDisplay;
    public GameObject ActiveCar;
    GameObject EnemyCar;
    public GameObject[] CarCameras;
    public GameObject ParkingBtn;
    public GameObject IntroCamera;
    public string Gear="N";
    public GameObject[] Gear_InputButtons;
    public GameObject[] BackMirrors;
    public GameObject DashBoard;
    public Transform Needle;
    public GameObject BikeInput;
    public UITexture[] Lives;
    int EnemiesKilled;
    public GameObject BikeCamera;
    /// <summary>
    /// numb indexes Lives directly and greys that one icon.
    /// </summary>
    public void ReduceLife(int numb)
    {
        Lives[numb].color = Color.gray;
    }
    /// <summary>
    /// Expects at least three entries in Lives.
    /// </summary>
    public void ResetLife()
    {
        Lives[0].color = Color.white;
        Lives[1].color = Color.white;
        Lives[2].color = Color.white;
    }
    // Use this for initialization
    void Awake () {
        Paused = true;
        EnableDisable(false);
        // Shows the saved cash total, 0 on a fresh save.
        MainScore.text = ""+PlayerPrefs.GetInt("TotalCash",0);
    }
    void Start()
    {
        Time.timeScale = 1;
        // A "FromLose" value of 1 makes this start resume the mission; it is cleared first so the
        // next load starts normally.
        if (PlayerPrefs.GetInt("FromLose") == 1)
        {
            PlayerPrefs.SetInt("FromLose", 0);
            MH.ResumeGameAfterLose();
        }
    }
  public void SwitchCameras()
    {
        // The camera index is kept in PlayerPrefs so the choice survives reloads; stepping wraps,
        // so with three cameras index 2 goes back to 0.
        int CCam = PlayerPrefs.GetInt("CarCamera",0); //current Car Camera
        CarCameras[CCam].SetActive(false);
        CCam = (CCam + 1) % CarCameras.Length;
        PlayerPrefs.SetInt("CarCamera", CCam);
        // Offsets are applied before the new camera is switched on.
        CameraSettings(CCam);
        CarCameras[CCam].SetActive(true);
        // Only the last camera in the array shows the dashboard.
        if (CCam == CarCameras.Length - 1)
            DashBoard.SetActive(true);
        else
            DashBoard.SetActive(false);
    }
    public void CarParked()
    {
        // While paused, parking calls do nothing.
        if (Paused)
            return;
        ActivateCars(false);
        Debug.Log("car parked ");
        WinGame();
    }
    public void CarUnParked()
    {
        if (Paused)
            return;
        ParkingBtn.SetActive(false);
    }
    public void ParekedSuccesfully()
    {
        WinGame();
    }
    public void AssignEnemies(GameObject[] E)
    {
      
        // Builds a new array of the same references, so later writes into E's slots do not change
        // this list.
        EnemyCarsToDisplay = new GameObject[E.Length];
        for(int i = 0; i < E.Length; i++)
        {
            EnemyCarsToDisplay[i] = E[i];
        }
    }
    public void KillEnemies()
    {
        // Every kill pays through ScoreUpdate. With 3 enemies, the third kill calls it here twice
        // and once more inside WinGame, adding 3 × 350.
        EnemiesKilled++;
        ScoreUpdate();
        if (EnemiesKilled == EnemyCarsToDisplay.Length)
        {
            ScoreUpdate();
            WinGame();
        }
    }
    public void HideEnemies()
    {
        for(int i=0;i< EnemyCarsToDisplay.Length; i++)
        {
            EnemyCarsToDisplay[i].SetActive(false);
        }
    }
    public void StartGame()
    {
        int GP = PlayerPrefs.GetInt("GamePlayed", 0);
        // The help panel appears only while the saved "GamePlayed" count is below 2.
        if (GP<2)
        {
            HelpPanel.gameObject.SetActive(true);
        }

    }
    public GameObject GetActiveCar()
    {
        return ActiveCar;
    }
    public void SetActiveCar(bool FromLose=false)
    {
        // "SelectedCar" is a 1-based index stored as text; "1" picks CarsToDisplay[0], and a
        // non-numeric value makes Parse throw.
        string selectedCar= PlayerPrefs.GetString("SelectedCar","1");
        int val = System.Int32.Parse(selectedCar);
        ActiveCar = CarsToDisplay[val - 1];
        // The object takes the key as its name; CameraSettings checks for the name "1".
        ActiveCar.name = PlayerPrefs.GetString("SelectedCar");
        // Every stat for car val comes from Utilities and is applied before the car is activated.
        ActiveCar.transform.GetComponent<BikeControl>().MySpeedFactor(Utilities.RealSpeedOf(val));
        BikeCamera.transform.GetComponent<BikeCamera>().BrakeOffset(Utilities.RealPowOf(val));
        ActiveCar.transform.GetComponent<BikeControl>().UpgradeBikeSpeed(Utilities.UpgradedBikePower(val));
        ActiveCar.transform.GetComponent<BikeControl>().UpgradeShiftSpeed(Utilities.UpgradedShiftPower(val));
        ActiveCar.transform.GetComponent<BikeControl>().UpgradeBrakePower(Utilities.UpgradedBrakePower(val));
        ActiveCar.transform.GetComponent<BikeControl>().UpgradeGrip(Utilities.RealGripOf(val));
        ActiveCar.SetActive(true);
        int CCam = PlayerPrefs.GetInt("CarCamera", 0);
        BikeCamera.SetActive(true);

    }
    public void CloseHElpPanel()
    {
        Time.timeScale = 1;
        SetActiveCar();
        // Order: the car is configured first, then positioned by MissionHandler; panels close, and
        // GotIt starts the timer last.
        MH.DoThePositioning(ActiveCar);
        IntroCamera.SetActive(false);
        HelpPanel.gameObject.SetActive(false);
        Wingame.gameObject.SetActive(false);
        LoseGame.gameObject.SetActive(false);
        GT.GotIt();

    }
    public void NextMission()
    {
        Lading.SetActive(true);
        // The mission number stops rising at 15; the current scene is then reloaded.
        if (PlayerPrefs.GetInt("Mission") < 15)
        {
            PlayerPrefs.SetInt("Mission", PlayerPrefs.GetInt("Mission") + 1);
        }
        Application.LoadLevel(Application.loadedLevel);
    }
    public void Refresh()
    {
        // Sets the "Car" child's local rotation back to zero on all axes.
        ActiveCar.transform.Find("Car").localEulerAngles = new Vector3(0, 0, 0);
    }
    // Update is called once per frame
    void Update () {
        
	}
    public void ScoreUpdate()
    {
        
        // Each call adds a flat 350 to the saved total and refreshes the label.
        int temp = PlayerPrefs.GetInt("TotalCash", 0);
        temp += 350;
        PlayerPrefs.SetInt("TotalCash", temp);
        MainScore.text = "" + temp;
    }
    public void PauseGame()
    {
        myAds.Interstitials();
        // With timeScale at 0, physics and scaled-time motion stop while the pause panel is up.
        Time.timeScale = 0;
        Paused = true;
        EnableDisable(false);
        pause.gameObject.SetActive(true);
        ActivateCars(false);
    }
    /// <summary>
    /// Same as PauseGame's HUD and car shutdown, but time keeps running and no panel opens.
    /// </summary>
    public void TakeControls()
    {
        EnableDisable(false);
        ActivateCars(false);
    }
    public void ResumeGame()
    {
        // Undoes PauseGame: time first, then cars, flag and HUD.
        Time.timeScale = 1;
        ActivateCars(true);
        Paused = false;
        EnableDisable(true);
        pause.gameObject.SetActive(false);
    }
    public GameObject Lading;
    AsyncOperation async;
    public GameObject LoadingBar;

    public void MainMenu()
    {
        Lading.SetActive(true);
        Paused = false;
        LoseGame.gameObject.SetActive(false);
        pause.gameObject.SetActive(false);
        // Build index 0 is the menu; Restart loads index 1.
        StartCoroutine(LoadThisScene(0));
    }
    public void Restart()
    {
        pause.gameObject.SetActive(false);
        LoseGame.gameObject.SetActive(false);
        Wingame.gameObject.SetActive(false);
        Lading.transform.parent.gameObject.SetActive(true);
        Lading.SetActive(true);
        StartCoroutine(LoadThisScene(1));
    }
    IEnumerator LoadThisScene(int scenenumber)
    {
        // Each frame the loading bar's x scale follows async.progress until the load completes.
        async = SceneManager.LoadSceneAsync(scenenumber);
        while (!async.isDone)
        { 
            LoadingBar.transform.localScale = new Vector3(async.progress, 1, 1);
            yield return null;
        }
    }
    public void Endgame(string reason)
    {
        // Records that this mission number has been failed at least once.
        string Failed = "FailedIT" + PlayerPrefs.GetInt("Mission");
        PlayerPrefs.SetInt(Failed, 1);
        myAds.Interstitials();
        Time.timeScale = 0;
        // A time-out offers a revive only when a reward video is ready; TimeOut records this so
        // AdsSuccess takes the revive branch.
        if (reason == "Time Out"&&Advertisements.Instance.IsRewardVideoAvailable())
        {
            TimeOut = true;
            ReviveLabel[0].gameObject.SetActive(true);
            ReviveLabel[1].gameObject.SetActive(false);
            ReviveLabel[0].transform.parent.gameObject.SetActive(true);
          
        }
        ReasonMissionFail.text = reason;
        ParkingBtn.SetActive(false);
        Paused = true;
        S.Play_GameLose();
        EnableDisable(false);
        Gear = "N";
        ActivateCars(false);
        LoseGame.gameObject.SetActive(true);
    }
    public UILabel ReasonMissionFail;
    public UILabel[] ReviveLabel;
    bool TimeOut = false;
    public TestAds myAds;
    public void Revive()
    {
        // The outcome arrives later through AdsSuccess.
        myAds.RewardedVideo();
    }

    public void AdsSuccess()
    {
        // After a time-out, the reward adds time and resumes play. Any other reward counts as a
        // win.
        if (TimeOut)
        {
            TimeOut = false;
            GT.INCTimer();
            ResumeGame();
            LoseGame.gameObject.SetActive(false);
        }
        else
        {
            
            WinGame();
           MH.PlayThisMission_Win();
        }
    }
    void Reset()
    {
    }
    public GameObject BlastParticles;
    public GameTimer GT;
    public MissionHandler MH;
    public void BlastTheCar()
    {
        
        BlastParticles.SetActive(true);
        // Invoke takes only a method without parameters, so the run ends through CarBlasted.
        Invoke("CarBlasted",3);
    }
    void CarBlasted()
    {
        // Runs three seconds after BlastTheCar, once the blast particles have been shown.
        Endgame("Car Crashed");
    }
    float StarCalculator=0;
    public UITexture[] Stars;
    public UITexture[] Stars2;
    public void WinGame()
    {
        S.Play_GameWin();
        myAds.Interstitials();
        // Outside the editor, the rate-us window opens on missions 2, 5, 10, 13 and 18.
        if (!Application.isEditor&&(PlayerPrefs.GetInt("Mission",1) == 2 || PlayerPrefs.GetInt("Mission",1) == 5 || PlayerPrefs.GetInt("Mission", 1) == 10|| PlayerPrefs.GetInt("Mission", 1) == 13 || PlayerPrefs.GetInt("Mission", 1) == 18))
        AppAdvisory.VSRATE.RateUsManager.ShowRateUsWindows();
        // Stars are scored before "MissionWon" and the mission advance change, so CalculatingStar
        // can tell a first win from a replay.
        CalculatingStar(true);
        Time.timeScale = 0;
        // "MissionWon" only rises to the highest mission cleared; replaying an earlier mission
        // leaves it unchanged.
        if (PlayerPrefs.GetInt("MissionWon", 0) < PlayerPrefs.GetInt("Mission", 1))
        {
            PlayerPrefs.SetInt("MissionWon", PlayerPrefs.GetInt("Mission", 1));
            if (PlayerPrefs.GetInt("MissionWon") == 1)
            {
            }
            if (PlayerPrefs.GetInt("MissionWon") == 5)
            {
            }
            if (PlayerPrefs.GetInt("MissionWon") == 10)
            {
            }
            if (PlayerPrefs.GetInt("MissionWon") == 15)
            {
            }
            if (PlayerPrefs.GetInt("MissionWon") == 25)
            {
            }
        }
        string Failed = "FailedIT" + PlayerPrefs.GetInt("Mission");
        if (PlayerPrefs.GetInt(Failed, 0) == 0)
        {
        }

        Gear = "N";
        ScoreUpdate();
        Paused = true;
        EnableDisable(false);
        // MissionHandler advances after scoring.
        MH.SetNextMission();
        ActivateCars(false);
        Wingame.gameObject.SetActive(true);
    }
    public void CalculatingStar(bool OnLevelEnd=false)
    {
        // Stars are stored per mission under "StarsFor_" plus the mission number.
        string ThisStar = "StarsFor_" + MH.CurrentMission;
        float third = GT.TimeLimitForThisMission / 3;
        // Without OnLevelEnd, this only paints the saved rating on Stars; a mission not yet won
        // has its rating reset to 0 and shows grey.
        if (!OnLevelEnd)
        {
            if (PlayerPrefs.GetInt("MissionWon") < MH.CurrentMission)
            {
                PlayerPrefs.SetInt(ThisStar, 0);
                Stars[0].color = Color.grey;
                Stars[1].color = Color.grey;
                Stars[2].color = Color.grey;
            }
            else
            {
               
                float temp = PlayerPrefs.GetInt(ThisStar);
                if (temp == 3)
                {
                    Stars[0].color = Color.yellow;
                    Stars[1].color = Color.yellow;
                    Stars[2].color = Color.yellow;
                }
                else if (temp == 2)
                {
                    Stars[0].color = Color.yellow;
                    Stars[1].color = Color.yellow;
                    Stars[2].color = Color.grey;
                }
                else
                {
                    Stars[0].color = Color.yellow;
                    Stars[1].color = Color.grey;
                    Stars[2].color = Color.grey;
                }
            }
            return;
        }
        // timeElapsed is the limit minus the time left. With a 90-second limit each third is 30:
        // taking 25 seconds earns 3 stars, 50 earns 2 and 70 earns 1.
        float timeElapsed = GT.TimeLimitForThisMission - GT.timer;
        int value = 0;

        if (timeElapsed <= third)
        {
            value = 3;
        }
        else if (timeElapsed <= third*2)
        {
            value = 2;
        }
        else
        {
            value = 1;
        }

        // On a replay, the better rating is kept, and a lower result is shown as the saved one; a
        // first win stores the new value directly.
        if (PlayerPrefs.GetInt("MissionWon")>=MH.CurrentMission)
        {
            int CurrentStars = PlayerPrefs.GetInt(ThisStar);
            if (CurrentStars < value)
            {
                PlayerPrefs.SetInt(ThisStar, value);
            }
            else value = CurrentStars;
        }
        else
        {
            PlayerPrefs.SetInt(ThisStar, value);
        }
        if (value == 3)
        {
            Stars2[0].color = Color.yellow;
            Stars2[1].color = Color.yellow;
            Stars2[2].color = Color.yellow;
        }
        else if(value == 2)
        {
            Stars2[0].color = Color.yellow;
            Stars2[1].color = Color.yellow;
            Stars2[2].color = Color.grey;
        }else
        {
            Stars2[0].color = Color.yellow;
            Stars2[1].color = Color.grey;
            Stars2[2].color = Color.grey;
        }
    }
    public void EnableDisable(bool val)
    {
        // Paused is always the opposite of HUD visibility.
        Paused = !val;
        for (int i = 0; i < HudElements.Length; i++)
        {
            if (HudElements[i].GetComponent<UIButton>())
                HudElements[i].GetComponent<UIButton>().enabled = val;
            // The "Park" element keeps its active state; only its button enable changes.
            if (HudElements[i].name != "Park")
            {
               HudElements[i].SetActive(val);
            }
            // With saved "Gear" at 0, entries 8 and 9 are hidden again after the loop activates
            // them; HudElements must then hold at least ten entries.
            if (PlayerPrefs.GetInt("Gear", 1) == 0)
            {
                HudElements[8].SetActive(false);
                HudElements[9].SetActive(false);
            }
        }
    }
    public void ActivateCars(bool val)
    {
        // Turns off the input object together with the vehicle, so no input reaches a hidden car.
        BikeInput.SetActive(val);
        ActiveCar.SetActive(val);
    }
    void CameraSettings(int CC)
    {
        // Car "1" gets z offsets 0, 7 and 7.54 for cameras 0–2, and other cars get 1, 8 and 8.
        // Only the z of the first grandchild moves, and indices above 2 are left untouched.
        if (ActiveCar.transform.name=="1")
        {
            if (CC == 0)
            {
                CarCameras[CC].transform.GetChild(0).GetChild(0).transform.localPosition =
                    new Vector3(CarCameras[CC].transform.GetChild(0).GetChild(0).transform.localPosition.x, 
                    CarCameras[CC].transform.GetChild(0).GetChild(0).transform.localPosition.y, 0);
            }
            if (CC == 1)
            {
                CarCameras[CC].transform.GetChild(0).GetChild(0).transform.localPosition =
                new Vector3(CarCameras[CC].transform.GetChild(0).GetChild(0).transform.localPosition.x,
                CarCameras[CC].transform.GetChild(0).GetChild(0).transform.localPosition.y, 7f);
            }
            if (CC == 2)
            {
                CarCameras[CC].transform.GetChild(0).GetChild(0).transform.localPosition =
                    new Vector3(CarCameras[CC].transform.GetChild(0).GetChild(0).transform.localPosition.x,
                    CarCameras[CC].transform.GetChild(0).GetChild(0).transform.localPosition.y, 7.54f);
            }
        }
        else
        {
            if (CC == 0)
            {
                CarCameras[CC].transform.GetChild(0).GetChild(0).transform.localPosition =
                    new Vector3(CarCameras[CC].transform.GetChild(0).GetChild(0).transform.localPosition.x,
                    CarCameras[CC].transform.GetChild(0).GetChild(0).transform.localPosition.y, 1f);
            }
            if (CC == 1)
            {
                CarCameras[CC].transform.GetChild(0).GetChild(0).transform.localPosition =
                new Vector3(CarCameras[CC].transform.GetChild(0).GetChild(0).transform.localPosition.x,
                CarCameras[CC].transform.GetChild(0).GetChild(0).transform.localPosition.y, 8f);
            }
            if (CC == 2)
            {
                CarCameras[CC].transform.GetChild(0).GetChild(0).transform.localPosition =
                    new Vector3(CarCameras[CC].transform.GetChild(0).GetChild(0).transform.localPosition.x,
                    CarCameras[CC].transform.GetChild(0).GetChild(0).transform.localPosition.y, 8f);
            }
        }
    }
}
