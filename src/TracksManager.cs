/*
 * A track-selection menu with two tracks, each opening a missions panel whose pages slide
 * horizontally. Track1 and Track2 reset a track's pages to a fixed layout, and the Next and Prev
 * methods slide the current page out and a neighbour in with iTween, keeping the page index in t1
 * or t2. Track2 first checks the stored "Levels" value: it stays locked until 1000 cash is spent,
 * and only a later call opens its panel. Mission and Level buttons store a mission number in
 * PlayerPrefs under "Mission" and then load a scene by name.
 */
using UnityEngine;

public class TracksManager : MonoBehaviour
{

    public GameObject Loading;

    public GameObject MissionsPanel1;
    public GameObject MissionsPanel2;

    public GameObject MainPanel;

    /// <summary>
    /// Index of the centred page in panel 1; NextTrack1 and PrevTrack1 do no bounds checks, and the
    /// ends are guarded only by hiding NT1 on the last page and PT1 on the first.
    /// </summary>
    private int t1;
    public GameObject[] T1Missions;

    public GameObject NT1;
    public GameObject PT1;

    /// <summary>
    /// Overlay that hides when Track2 is unlocked.
    /// </summary>
    public GameObject LockLevel2;
    public Notification Notif;

    private int t2;
    public GameObject[] T2Missions;

    public GameObject NT2;
    public GameObject PT2;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    //go to first track
    public void Track1()
    {
        // Resets paging every time the panel opens: mission 0 sits at x 0 and the rest wait
        // off-screen at x 850, which matches the slide distance used by Next and Prev, and the
        // Next button shows while Prev hides.
        t1 = 0;
        //first one to 0 others to 850
        T1Missions[t1].transform.localPosition = new Vector3(0, 0, 0);
        // The loop starts at 1 because page 0 was already centred above.
        for (int i = 1; i < T1Missions.Length; i++)
        {
            T1Missions[i].transform.localPosition = new Vector3(850, 0, 0);
        }
        NT1.SetActive(true);
        PT1.SetActive(false);
        MissionsPanel1.SetActive(true);
        MainPanel.SetActive(false);
    }
    //goto next missions of first track
    public void NextTrack1()
    {
        // After moving forward there is always a page behind, so Prev is shown.
        PT1.SetActive(true);
        // The current page slides left to -850 while the next page slides from 850 to 0, both over
        // 0.3 s with easeOutQuad, so they move together. Example with 3 pages: going from 0 to 1
        // leaves Next visible, and going from 1 to 2 reaches Length - 1 and hides it.
        iTween.MoveTo(T1Missions[t1].gameObject,
            iTween.Hash("x", -850, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "time", .3f));
        t1 = t1 + 1;
        iTween.MoveTo(T1Missions[t1].gameObject,
            iTween.Hash("x", 0, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "time", .3f));
        // The Next button is hidden once the last page is reached.
        if (t1 == T1Missions.Length - 1) { NT1.SetActive(false); }
    }
    //goto prev missions in first track
    public void PrevTrack1()
    {
        NT1.SetActive(true);
        // This is the reverse slide: the current page returns to 850 on the right, and the
        // previous page comes back from -850 to 0.
        iTween.MoveTo(T1Missions[t1].gameObject,
            iTween.Hash("x", 850, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "time", .3f));
        t1 = t1 - 1;
        if (t1 == 0) { PT1.SetActive(false); }
        iTween.MoveTo(T1Missions[t1].gameObject,
            iTween.Hash("x", 0, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "time", .3f));
    }
    //mission 1 in first track
    public void Mission1Track1()
    {
        Loading.SetActive(true);
        // The number is stored before the synchronous load of "Jungle"; the five Track1 mission
        // buttons differ only in this number.
        PlayerPrefs.SetInt("Mission", 1);
        Application.LoadLevel("Jungle");
    }
    //mission 2 in first track
    public void Mission2Track1()
    {
        Loading.SetActive(true);
        PlayerPrefs.SetInt("Mission", 2);
        Application.LoadLevel("Jungle");
    }
    //mission3 in first track
    public void Mission3Track1()
    {
        Loading.SetActive(true);
        PlayerPrefs.SetInt("Mission", 3);
        Application.LoadLevel("Jungle");
    }
    //mission4 in first track
    public void Mission4Track1()
    {
        Loading.SetActive(true);
        PlayerPrefs.SetInt("Mission", 4);
        Application.LoadLevel("Jungle");
    }
    //mission5 in first track
    public void Mission5Track1()
    {
        Loading.SetActive(true);
        PlayerPrefs.SetInt("Mission", 5);
        Application.LoadLevel("Jungle");
    }
    //goto second track
    public void Track2()
    {
        // "Levels" defaults to 1, meaning Track2 is locked. Example: with 1500 cash, 500 is
        // stored, Levels becomes 2 and the method returns without opening the panel, so a second
        // call is needed to open it.
        if (PlayerPrefs.GetInt("Levels", 1) < 2 && PlayerPrefs.GetInt("TotalCash", 0) >= 1000)
        {
            int cash = PlayerPrefs.GetInt("TotalCash", 0);
            cash -= 1000;
            PlayerPrefs.SetInt("TotalCash", cash);
            LockLevel2.SetActive(false);
            // Once Levels is 2 or more, later calls skip both checks and go straight to the panel
            // reset below.
            PlayerPrefs.SetInt("Levels", 2);
            Notif.gameObject.SetActive(true);
            Notif.MyText("Unlocked");
            return;
        }
        // The track is still locked and there is not enough cash, so only the notice is shown.
        if (PlayerPrefs.GetInt("Levels", 1) < 2 && PlayerPrefs.GetInt("TotalCash", 0) < 1000)
        {
            Notif.gameObject.SetActive(true);
            Notif.MyText("Less Cash");
            return;
        }
        // This is the same page reset as Track1, applied to panel 2.
        t2 = 0;
        //first one to 0 others to 850
        T2Missions[t2].transform.localPosition = new Vector3(0, 0, 0);
        for (int i = 1; i < T2Missions.Length; i++)
        {
            T2Missions[i].transform.localPosition = new Vector3(850, 0, 0);
        }
        NT2.SetActive(true);
        PT2.SetActive(false);
        MissionsPanel2.SetActive(true);
        MainPanel.SetActive(false);
    }
    //next mission of second track
    public void NextTrack2()
    {
        PT2.SetActive(true);
        iTween.MoveTo(T2Missions[t2].gameObject,
            iTween.Hash("x", -850, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "time", .3f));
        t2 = t2 + 1;
        iTween.MoveTo(T2Missions[t2].gameObject,
            iTween.Hash("x", 0, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "time", .3f));
        // Next hides when the last page of panel 2 is reached.
        if (t2 == T2Missions.Length - 1) { NT2.SetActive(false); }
    }
    //goto prev mission of second track
    public void PrevTrack2()
    {
        NT2.SetActive(true);
        iTween.MoveTo(T2Missions[t2].gameObject,
            iTween.Hash("x", 850, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "time", .3f));
        t2 = t2 - 1;
        // Prev hides when the first page of panel 2 is reached.
        if (t2 == 0) { PT2.SetActive(false); }
        iTween.MoveTo(T2Missions[t2].gameObject,
            iTween.Hash("x", 0, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "time", .3f));
    }
    //goto missions of second track
    public void Mission1Track2()
    {
        Loading.SetActive(true);
        // This stores the same numbering as the Track1 missions but loads "Snow" instead.
        PlayerPrefs.SetInt("Mission", 1);
        Application.LoadLevel("Snow");
    }
    //goto mission2 of track2
    public void Mission2Track2()
    {
        Loading.SetActive(true);
        PlayerPrefs.SetInt("Mission", 2);
        Application.LoadLevel("Snow");
    }
    //mission3
    public void Mission3Track2()
    {
        Loading.SetActive(true);
        PlayerPrefs.SetInt("Mission", 3);
        Application.LoadLevel("Snow");
    }
    //mission4
    public void Mission4Track2()
    {
        Loading.SetActive(true);
        PlayerPrefs.SetInt("Mission", 4);
        Application.LoadLevel("Snow");
    }
    //mission5
    public void Mission5Track2()
    {
        Loading.SetActive(true);
        PlayerPrefs.SetInt("Mission", 5);
        Application.LoadLevel("Snow");
    }
    //back button
    public void BackToStore()
    {
        Loading.SetActive(true);
        Application.LoadLevel("Store");
    }
    //back but of missions panel
    public void BackToMainPanel()
    {
        // Both missions panels are closed whichever one was open.
        MainPanel.SetActive(true);
        MissionsPanel1.SetActive(false);
        MissionsPanel2.SetActive(false);
    }
    #region Track1 Level Starters

    /// <summary>
    /// Level1 to Level20 each store their own number, 1 to 20, as the mission and load the same
    /// scene through StartScene, whichever track panel is open.
    /// </summary>
    public void Level1()
    {
        PlayerPrefs.SetInt("Mission", 1);
        StartScene();
    }
    public void Level2()
    {
        PlayerPrefs.SetInt("Mission", 2);
        StartScene();
    }
    public void Level3()
    {
        PlayerPrefs.SetInt("Mission", 3);
        StartScene();
    }
    public void Level4()
    {
        PlayerPrefs.SetInt("Mission", 4);
        StartScene();
    }
    public void Level5()
    {
        PlayerPrefs.SetInt("Mission", 5);
        StartScene();
    }
    public void Level6()
    {
        PlayerPrefs.SetInt("Mission", 6);
        StartScene();
    }
    public void Level7()
    {
        PlayerPrefs.SetInt("Mission", 7);
        StartScene();
    }
    public void Level8()
    {
        PlayerPrefs.SetInt("Mission", 8);
        StartScene();
    }
    public void Level9()
    {
        PlayerPrefs.SetInt("Mission", 9);
        StartScene();
    }
    public void Level10()
    {
        PlayerPrefs.SetInt("Mission", 10);
        StartScene();
    }
    public void Level11()
    {
        PlayerPrefs.SetInt("Mission", 11);
        StartScene();
    }
    public void Level12()
    {
        PlayerPrefs.SetInt("Mission", 12);
        StartScene();
    }
    public void Level13()
    {
        PlayerPrefs.SetInt("Mission", 13);
        StartScene();
    }
    public void Level14()
    {
        PlayerPrefs.SetInt("Mission", 14);
        StartScene();
    }
    public void Level15()
    {
        PlayerPrefs.SetInt("Mission", 15);
        StartScene();
    }
    public void Level16()
    {
        PlayerPrefs.SetInt("Mission", 16);
        StartScene();
    }
    public void Level17()
    {
        PlayerPrefs.SetInt("Mission", 17);
        StartScene();
    }
    public void Level18()
    {
        PlayerPrefs.SetInt("Mission", 18);
        StartScene();
    }
    public void Level19()
    {
        PlayerPrefs.SetInt("Mission", 19);
        StartScene();
    }
    public void Level20()
    {
        PlayerPrefs.SetInt("Mission", 20);
        StartScene();
    }
    private void StartScene()
    {
        // The Loading object is shown before the synchronous load so it is visible while the scene
        // loads.
        Loading.SetActive(true);
        Application.LoadLevel("City Test scaled"); 
    }
    #endregion
}
