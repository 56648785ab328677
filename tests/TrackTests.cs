/*
 * Tests the track-selection screen by loading the "Tracks" scene, invoking TracksManager actions
 * by name, and checking panel visibility, page positions, PlayerPrefs cash and progress keys, and
 * the scene that is loaded afterwards. Tests that need a starting state seed PlayerPrefs before
 * loading. Paging is read from the local x of Page1 and Page2, where 0 marks the page in view.
 */
using UnityEngine;
using Xunit;

public class TrackTests : Play
{
    /// <summary>
    /// Reads the local x of the object found at the given path; the paging checks compare it
    /// against 0 and ±850.
    /// </summary>
    static float X(string path)
    {
        return Find(path).transform.localPosition.x;
    }

    [Fact]
    public void Track1OpensAtPageZeroAndPagesOnAndBack()
    {
        Load("Tracks");
        Call("TracksManager", "Track1");
        Assert.True(Active("MissionsPanel1"));
        Assert.False(Active("MainPanel"));
        Assert.Equal(new[] { 0f, 850f }, new[] { X("MissionsPanel1/Page1"), X("MissionsPanel1/Page2") });
        // Next moves both pages left by 850, so Page1 goes from 0 to -850 and Page2 from 850 to 0.
        Call("TracksManager", "NextTrack1");
        Assert.Equal(new[] { -850f, 0f }, new[] { X("MissionsPanel1/Page1"), X("MissionsPanel1/Page2") });
        Assert.False(Active("NT1"));
        Assert.True(Active("PT1"));
        Call("TracksManager", "BackToMainPanel");
        Assert.True(Active("MainPanel"));
        Assert.False(Active("MissionsPanel1"));
        // Reopening after paging to the end shows Next and hides Prev again.
        Call("TracksManager", "Track1");
        Assert.True(Active("NT1"));
        Assert.False(Active("PT1"));
        Call("TracksManager", "NextTrack1");
        Call("TracksManager", "PrevTrack1");
        Assert.Equal(new[] { 0f, 850f }, new[] { X("MissionsPanel1/Page1"), X("MissionsPanel1/Page2") });
        Assert.False(Active("PT1"));
        Assert.True(Active("NT1"));
    }

    [Fact]
    public void Track2SaysLessCashThenUnlocksForAThousandThenOpens()
    {
        // 999 is too little to unlock; after 1500 is set, the unlock leaves 500, a cost of 1000.
        PlayerPrefs.SetInt("TotalCash", 999);
        Load("Tracks");
        Call("TracksManager", "Track2");
        Assert.Equal("Less Cash", Text("NotificationLabel"));
        Assert.False(Active("MissionsPanel2"));
        PlayerPrefs.SetInt("TotalCash", 1500);
        Call("TracksManager", "Track2");
        Assert.Equal("Unlocked", Text("NotificationLabel"));
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal(2, PlayerPrefs.GetInt("Levels"));
        Assert.False(Active("LockLevel2"));
        Assert.False(Active("MissionsPanel2"));
        // Once unlocked, the same call opens the panel and charges nothing, so cash stays 500.
        Call("TracksManager", "Track2");
        Assert.True(Active("MissionsPanel2"));
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCash"));
        Call("TracksManager", "NextTrack2");
        Assert.Equal(0f, X("MissionsPanel2/Page2"));
        Assert.False(Active("NT2"));
        Call("TracksManager", "PrevTrack2");
        Assert.Equal(0f, X("MissionsPanel2/Page1"));
        Assert.False(Active("PT2"));
    }

    [Fact]
    public void MissionButtonsStoreTheMissionAndLoadTheirScene()
    {
        // Each row gives the TracksManager method, the expected "Mission" value and the expected
        // scene name.
        string[][] buttons =
        {
            new[] { "Mission3Track1", "3", "Jungle" }, new[] { "Mission5Track2", "5", "Snow" },
            new[] { "Level20", "20", "City Test scaled" }, new[] { "BackToStore", "20", "Store" }
        };
        foreach (string[] button in buttons)
        {
            Load("Tracks");
            Call("TracksManager", button[0]);
            Assert.True(Active("Loading"));
            // One frame passes before the stored mission and active scene are checked.
            Wait(Host.FrameTime);
            Assert.Equal(int.Parse(button[1]), PlayerPrefs.GetInt("Mission"));
            Assert.Equal(button[2], Host.SceneName);
        }
    }

    static bool Unlocked(string button)
    {
        // A button counts as open only when its Lock child is hidden and its UIButton is enabled.
        return !Find(button + "/Lock").activeSelf && Get<UIButton>(button).enabled;
    }

    [Fact]
    public void ButtonLockOpensTrackOneButtonsUpToItsProgress()
    {
        // A progress of 3 should open buttons 1 to 3 on track one and leave 4 locked.
        PlayerPrefs.SetInt("Levels1Missions", 3);
        Load("Tracks");
        Call("TracksManager", "Track1");
        Wait(Host.FrameTime);
        Assert.True(Unlocked("Missions1/1"));
        Assert.True(Unlocked("Missions1/2"));
        Assert.True(Unlocked("Missions1/3"));
        Assert.False(Unlocked("Missions1/4"));
    }

    [Fact]
    public void ButtonLockOpensEveryButtonOnceTheSecondTrackIsReached()
    {
        // With "Levels" at 2, button 5 on both tracks is expected to be open.
        PlayerPrefs.SetInt("Levels", 2);
        Load("Tracks");
        Call("TracksManager", "Track1");
        Call("TracksManager", "Track2");
        Wait(Host.FrameTime);
        Assert.True(Unlocked("Missions1/5"));
        Assert.True(Unlocked("Missions2/5"));
    }
}
