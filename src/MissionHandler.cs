/*
 * Selects and shows the current mission. CurrentMission is 1-based and indexes Levels,
 * PlayerPositions and PlayerRotations; one level at a time is activated and mirrored in
 * ActiveLevel, and the choice is persisted as PlayerPrefs "Mission". Browsing wraps around the
 * level list and shows Lock for missions beyond "MissionWon" + 1. Playing saves the mission and
 * either restarts the GameTimer or reloads the scene so Start picks it up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MissionHandler : MonoBehaviour {

    public Vector3[] PlayerPositions;
    public Vector3[] PlayerRotations;
    public GameObject[] Levels;
    public GameObject Player;
    public GameManager GM;
    public UILabel CurrentMissLabel;
    public int CurrentMission;
    public GameObject Lock;

    GameObject CurrentMToOff;
    public GameObject ActiveLevel;
    public GameObject[] PlayercarPrefab;
    public UILabel CurrentLevel;
    
    // Use this for initialization
    void Start () {

        // The stored mission must lie in 1..Levels.Length; when none is stored, mission 1 is used.
        CurrentMission = PlayerPrefs.GetInt("Mission", 1);
        Levels[CurrentMission - 1].SetActive(true);
        ActiveLevel = Levels[CurrentMission - 1];

        if (PlayerPrefs.GetInt("FromLose",0) == 0)
        {
            CurrentMissLabel.text =  "" + CurrentMission;
            CurrentLevel.text = "" + CurrentMission;
        }
        else
        {
            CurrentMissLabel.text = "" + CurrentMission;
            CurrentLevel.text = "" + CurrentMission;
        }
        GM.CalculatingStar(false);
    }
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void DoThePositioning(GameObject P)
    {
        Player = P;
        Player.transform.position = PlayerPositions[CurrentMission - 1];
        Player.transform.localEulerAngles = PlayerRotations[CurrentMission - 1];
        ActiveLevel = Levels[CurrentMission - 1];
    }
    public void NextMission()
    {
        Levels[CurrentMission - 1].SetActive(false);
        // Modulo Length + 1 wraps the last mission to 0, which the check turns into 1. With 3
        // levels, 2 goes to 3 and 3 goes to 1.
        CurrentMission = (CurrentMission + 1) % (Levels.Length + 1);
        if (CurrentMission <= 0)
        {
            CurrentMission = 1;
        }
        CurrentMissLabel.text =   "" + CurrentMission;
        Levels[CurrentMission - 1].SetActive(true);
        ActiveLevel = Levels[CurrentMission - 1];
        // Mission n is unlocked once n - 1 missions are won. With MissionWon 2, missions 1 to 3
        // are open and mission 4 shows Lock.
        if (PlayerPrefs.GetInt("MissionWon", 0) + 1 < CurrentMission)
        {
            Lock.SetActive(true);
        }
        else
        {
            Lock.SetActive(false);
        }
   
        GM.CalculatingStar(false);

    }
    public void PrevMission()
    {
        Levels[CurrentMission - 1].SetActive(false);
        CurrentMission = CurrentMission - 1;
        if (CurrentMission <= 0)
        {
            // Stepping back from mission 1 wraps to the last level.
            CurrentMission = Levels.Length;
        }
        CurrentMissLabel.text =   "" + CurrentMission;
        Levels[CurrentMission - 1].SetActive(true);
        ActiveLevel = Levels[CurrentMission - 1];
        if (PlayerPrefs.GetInt("MissionWon", 0) + 1 < CurrentMission)
        {
            Lock.SetActive(true);
        }
        else
        {
            Lock.SetActive(false);
        }
        GM.CalculatingStar(false);
    }
    public void SetNextMission()
    {
        // Only remembers the level to turn off later; the active level and the label stay
        // unchanged here.
        CurrentMToOff = Levels[CurrentMission - 1];
        // As NextMission does, this wraps by Levels.Length + 1.
        CurrentMission = (CurrentMission + 1) % (Levels.Length + 1);
        if (CurrentMission <= 0)
        {
            CurrentMission = 1;
        }
    }
    public void PlayThisMission_Win()
    {
     
		PlayerPrefs.SetInt("Mission", CurrentMission);
		// Reloading the active scene makes Start read the mission just saved.
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void PlayThisMission_Lose()
    {
        PlayerPrefs.SetInt("Mission", CurrentMission);
        PlayerPrefs.SetInt("FromLose", 1);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void ResumeGameAfterLose()
    {
        // Start rereads "Mission" from PlayerPrefs, so CurrentMission returns to the stored value
        // before the level is reactivated and the timer reset.
        Start();
        Levels[CurrentMission - 1].SetActive(true);
        ActiveLevel = Levels[CurrentMission - 1];
        PlayerPrefs.SetInt("Mission", CurrentMission);
        GM.GT.Start();
        GM.CloseHElpPanel();
    }

    public void PlayThisMission()
    {
        if (PlayerPrefs.GetInt("MissionWon", 0) + 1 >= CurrentMission)// IF MISSION IS UNLOCK
        {
            PlayerPrefs.SetInt("Mission", CurrentMission);
            CurrentLevel.text = "" + CurrentMission;
            GM.GT.Start();
            GM.CloseHElpPanel();
        }
        else
        {

        }
    }
}
