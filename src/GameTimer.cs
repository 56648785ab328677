/*
 * Runs the mission clock. Start sets a time budget from the stored mission number. GotIt launches
 * a 3-2-1-Go countdown that frees the cars and stamps startTime. After that, FixedUpdate drains
 * timer and ends the game at zero, while Update measures elapsed time from the stamp. INCTimer
 * adds bonus seconds, and GameWin turns the remaining time into a score and keeps the best elapsed
 * time in PlayerPrefs.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour
{
    public GameManager GM;
    public float timer;
    public UILabel ScoreLabel;
    public UILabel CountDownLabel;
    float startTime;
    public float CurrentTime;
    public UILabel CurrentTimeLabel;
    public float TimeLimitForThisMission;

    public Sounds S;
    public UILabel FinalL;
    int Counts = 3;
    float Scores;

    int CPNumber;
    public int TotalCPs;

    public UILabel ScoreWin, ScoreBestWin, TimerWin, TimerBestWin;

    // Use this for initialization
    public void Start()
    {
        // Mission 1 gives 2×30 = 60 seconds and mission 2 gives 120. Mission 3 or higher is capped
        // at 6×30 = 180.
        int GetMissionSelection = PlayerPrefs.GetInt("Mission") * 2;
        if (GetMissionSelection > 6)
        {
            GetMissionSelection = 6;
        }
        TimeLimitForThisMission = GetMissionSelection * 30;
        timer = GetMissionSelection * 30;

        float minutes = Mathf.Floor(timer / 60);
        float seconds = timer % 60;
        CurrentTimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}", 0, minutes, seconds);

    }

    public void StartGame()
    {
    }

    public void GotIt()
    {
        this.InvokeRepeating("CountDown", .5f, 1.0f);
    }

    /// <summary>
    /// Called once a second from GotIt. It shows 3, 2 and 1 with a cue each, then on the 0 pass
    /// plays Go, clears the label and starts the mission.
    /// </summary>
    void CountDown()
    {
        CountDownLabel.text = "" + Counts;
        S.Play_Go(Counts);
        Counts--;
        if (Counts < 0)
        {
            Counts = 3;
            // CurrentTime and the best-time record are measured from this moment, after Go, not
            // from scene load.
            startTime = Time.time;
            GM.ActivateCars(true);
            GM.EnableDisable(true);

            // Play_Go was already called for this pass and PlayClipAtPoint plays through its own
            // temporary source, so disabling the Sounds object does not cut off the Go clip.
            S.gameObject.SetActive(false);
            CountDownLabel.text = string.Empty;
            this.CancelInvoke("CountDown");
        }
    }

    void Update()
    {
        CurrentTime = Time.time - startTime;
    }

    void FixedUpdate()
    {
        if (GameManager.Paused == true)
            return;
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the clock drops by one
        // physics step per tick, except while GameManager.Paused is set.
        timer -= Time.deltaTime;
        float minutes = Mathf.Floor(timer / 60);
        float seconds = timer % 60;
        CurrentTimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}", 0, minutes, seconds);
        if (timer <= 0)
        {
            GM.Endgame("Time Out");
        }

    }

    /// <summary>
    /// Adds time to the clock: the doubled mission number is capped at 4, so 40 seconds for
    /// mission 1 and 80 for mission 2 and up.
    /// </summary>
    public void INCTimer()
    {
        int GetMissionSelection = PlayerPrefs.GetInt("Mission") * 2;
        if (GetMissionSelection > 4)
        {
            GetMissionSelection = 4;
        }
        timer += GetMissionSelection*20;
    }

    public void GameWin(int scores)
    {
        // The score is ten points per second left, e.g. 42.3 s remaining gives 423 after F0
        // rounding.
        Scores =  (timer*10);

        ScoreWin.text = Scores.ToString("F0");

        float hours = Mathf.Floor(CurrentTime / 3600);
        float minutes = Mathf.Floor(CurrentTime / 60);
        float seconds = CurrentTime % 60;
        TimerWin.text = string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);

        float GotBestTime = PlayerPrefs.GetFloat("BestTime", 0);
        // Lower elapsed time is better. A stored 0 means no record yet, so the first win always
        // saves.
        if (CurrentTime < GotBestTime || GotBestTime == 0)
        {
            PlayerPrefs.SetFloat("BestTime", CurrentTime);
            GotBestTime = CurrentTime;
        }

        hours = Mathf.Floor(GotBestTime / 3600);
        minutes = Mathf.Floor(GotBestTime / 60);
        seconds = GotBestTime % 60;
        TimerBestWin.text = string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
    }

    public int TotalCP()
    {
        return TotalCPs;
    }
}
