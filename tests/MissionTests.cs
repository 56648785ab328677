/*
 * Plays missions in the Jungle scene and checks what the game shows and stores. The tests cover
 * mission choice and its lock, the countdown, the timer and its limit, checkpoints, wrong-way
 * hints, winning by parking, stars, cash, every way to lose, pickups, enemies, pause, scene
 * changes and revive. Most tests start with Play.StartMission, so bike "1" is already past "Go".
 * They then act through triggers, collisions or sent messages, and read labels, PlayerPrefs and
 * printed lines.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MissionTests : Play
{
    static GameTimer Timer
    {
        get { return Get<GameTimer>("GameTimer"); }
    }

    /// <summary>
    /// Parking is a trigger between ParkingSpot and the player's car, and the win tests use it to
    /// end a mission.
    /// </summary>
    static void Park()
    {
        Host.Trigger(Find("ParkingSpot"), Find("1/Car"));
    }

    /// <summary>
    /// Returns the colours of the three star textures under a prefix, which the asserts read as
    /// yellow for earned and grey for not.
    /// </summary>
    static Color[] Stars(string prefix)
    {
        return new[] { Get<UITexture>(prefix + 1).color, Get<UITexture>(prefix + 2).color, Get<UITexture>(prefix + 3).color };
    }

    [Fact]
    public void MissionChoiceWrapsShowsTheLockAndPlaysTheStoredBikeAfterTheCountdown()
    {
        // MissionWon 1 unlocks missions up to 2. Two direct upgrades give bike 3 the stats that
        // are checked after PlayThisMission.
        PlayerPrefs.SetInt("MissionWon", 1);
        PlayerPrefs.SetString("SelectedCar", "3");
        Utilities.Upgrade(3);
        Utilities.Upgrade(3);
        Load("Jungle");
        // From mission 1, PrevMission wraps to 5, which is past the unlock, so the lock and three
        // grey stars show.
        Call("MissionHandler", "PrevMission");
        Assert.Equal("5", Text("MissionNumber"));
        Assert.True(Active("MissionLock"));
        Assert.Equal(new[] { Color.grey, Color.grey, Color.grey }, Stars("Star"));
        Call("MissionHandler", "NextMission");
        // Two steps go from 5 to 1 to 2, and mission 2 is one past the last win, so it is
        // playable.
        Call("MissionHandler", "NextMission");
        Assert.Equal("2", Text("MissionNumber"));
        Assert.False(Active("MissionLock"));
        Call("MissionHandler", "PlayThisMission");
        Assert.Equal(2, PlayerPrefs.GetInt("Mission"));
        Assert.False(Active("Help"));
        Assert.False(Active("IntroCamera"));
        Assert.True(Active("3"));
        Assert.True(Find("3").transform.position == new Vector3(10, 0, 5));
        Assert.Equal(3.5f, Get<BikeControl>("3").SpeedFactor, 3);
        Assert.Equal(136f, Get<BikeControl>("3").BikeSpeed, 3);
        Assert.Equal(3.7f, Get<BikeControl>("3").Grip, 3);
        Assert.Equal(new[] { 276f, 9800f }, new[] { Get<BikeControl>("3").ShiftSpeed, Get<BikeControl>("3").BrakePower });
        Assert.Equal(0.7f, Get<BikeCamera>("BikeCamera").Offset, 3);
        Assert.False(Active("Hud0"));
        // Within 4.5 s the four cues print in order. Only then do the HUD and bike input come on
        // and the game unpause.
        Wait(4.5f);
        Assert.Matches("Sound: Three\\s+Sound: Two\\s+Sound: One\\s+Sound: Go", Printed);
        Assert.True(Active("Hud0"));
        Assert.True(Active("BikeInput"));
        Assert.False(GameManager.Paused);
    }

    [Fact]
    public void OnlyMissionsUpToOneAfterTheLastWonCanBePlayed()
    {
        // With MissionWon 1, mission 3 is two past the last win. The lock shows, and
        // PlayThisMission opens Help instead of writing Mission, which stays at its default 0.
        PlayerPrefs.SetInt("MissionWon", 1);
        PlayerPrefs.SetInt("StarsFor_1", 2);
        Load("Jungle");
        Assert.Equal(new[] { Color.yellow, Color.yellow, Color.grey }, Stars("Star"));
        Call("MissionHandler", "NextMission");
        Call("MissionHandler", "NextMission");
        Assert.True(Active("MissionLock"));
        Call("MissionHandler", "PlayThisMission");
        Assert.True(Active("Help"));
        Assert.Equal(0, PlayerPrefs.GetInt("Mission"));
    }

    [Fact]
    public void TheTimerCountsDownAndTimesOutWithTheReviveOffer()
    {
        StartMission();
        Assert.Equal("00:00:59", Text("Time"));
        // The limit has not run out 58 s after StartMission, and 2 s more passes it. A time out
        // offers Revive rather than Retry.
        Wait(58f);
        Assert.False(Active("LoseGame"));
        Wait(2f);
        Assert.Equal("Time Out", Text("Reason"));
        Assert.True(Active("LoseGame"));
        Assert.True(Active("Revive"));
        Assert.False(Active("Retry"));
    }

    [Fact]
    public void TheTimeLimitIsSixtySecondsAMissionUpToThree()
    {
        foreach (int mission in new[] { 1, 2, 5 })
        {
            PlayerPrefs.SetInt("Mission", mission);
            Load("Jungle");
            // Worked: mission 1 shows 00:01:00, mission 2 shows 00:02:00, and mission 5 is capped
            // at 00:03:00.
            Assert.Equal("00:0" + Math.Min(mission, 3) + ":00", Text("Time"));
        }
    }

    [Fact]
    public void CheckpointsBlinkAndTheCarRevealsTheNextAndGainsTime()
    {
        StartMission();
        // After 0.5 s child 0 has flipped, and child 1 now shows the state child 0 had before.
        bool lit = Find("CheckPoints/1/0").activeSelf;
        Wait(0.5f);
        Assert.NotEqual(lit, Find("CheckPoints/1/0").activeSelf);
        Assert.Equal(lit, Find("CheckPoints/1/1").activeSelf);
        float before = Timer.timer;
        // Passing checkpoint 1 hides it, shows checkpoint 2 and adds 40 to the timer.
        Host.Trigger(Find("CheckPoints/1"), Find("1/Car"));
        Assert.False(Active("CheckPoints/1"));
        Assert.True(Active("CheckPoints/2"));
        Assert.Equal(before + 40, Timer.timer, 3);
    }

    [Fact]
    public void WrongWayFollowsTheDistanceAndHandsOverToTheLastCheckpoint()
    {
        StartMission();
        // Standing still past 1.1 s shows WrongWay. After the move command the label reads
        // RightWay, and the arrow holder and angles are checked at the new place.
        Wait(1.1f);
        Assert.Equal("WrongWay", Text("Way"));
        Program.Run("move 1 0 0 40 1.1");
        Assert.Equal("RightWay", Text("Way"));
        Assert.True(Find("ArrowHolder").transform.localPosition == new Vector3(0, 2, 40));
        Assert.Equal(270f, Find("Arrow").transform.localEulerAngles.x, 1);
        Assert.Equal(60f, Find("Arrow").transform.localEulerAngles.y, 1);
        Host.Trigger(Find("CheckPoints/1"), Find("1/Car"));
        Wait(1.1f);
        // Once checkpoint 1 is passed, the distance message names checkpoint 2. Passing 2 and then
        // 3 prints the entry into 3.
        Assert.Contains("Moving Far From 2", Printed);
        Host.Trigger(Find("CheckPoints/2"), Find("1/Car"));
        Wait(0.1f);
        Host.Trigger(Find("CheckPoints/3"), Find("1/Car"));
        Assert.Contains("Entered in:  3", Printed);
    }

    [Fact]
    public void ParkingWinsWithStarsCashTheNextMissionAndTheRateUsWindow()
    {
        PlayerPrefs.SetInt("MissionWon", 1);
        // Parking at once in mission 2 earns three stars and 350 cash. It raises MissionWon to 2,
        // points the handler at mission 3 and stops time.
        StartMission(2);
        Park();
        Assert.True(Active("WinGame"));
        Assert.Equal(new[] { Color.yellow, Color.yellow, Color.yellow }, Stars("WinStar"));
        Assert.Equal(3, PlayerPrefs.GetInt("StarsFor_2"));
        Assert.Equal(350, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal("350", Text("MainScore"));
        Assert.Equal(2, PlayerPrefs.GetInt("MissionWon"));
        Assert.Equal(3, Get<MissionHandler>("MissionHandler").CurrentMission);
        Assert.Contains("Sound: GameWin", Printed);
        Assert.Contains("Rate us window shown", Printed);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void GameWinWritesTheScoreTheTimeAndKeepsTheBestTime()
    {
        StartMission();
        Wait(10f);
        // GameWin is sent with argument 1 after 10 s, and the win panel shows 490 and 00:00:11.
        Call("GameTimer", "GameWin", 1);
        Assert.Equal("490", Text("ScoreWin"));
        Assert.Equal("00:00:11", Text("TimerWin"));
        Call("GameManager", "ResumeGame");
        Wait(5f);
        // The second win comes 5 s after resuming and takes 16 s. The best stays 11 because the
        // lower time is kept, and BestTime stores 11.
        Call("GameTimer", "GameWin", 1);
        Assert.Equal("00:00:16", Text("TimerWin"));
        Assert.Equal("00:00:11", Text("TimerBestWin"));
        Assert.Equal(11f, PlayerPrefs.GetFloat("BestTime"), 0);
    }

    [Fact]
    public void WinningMissionFourMakesFiveTheNext()
    {
        PlayerPrefs.SetInt("MissionWon", 3);
        StartMission(4);
        Park();
        Assert.Equal(5, Get<MissionHandler>("MissionHandler").CurrentMission);
        // Mission 4's win leads to 5, but unlike mission 2's win it prints no rate-us line.
        Assert.DoesNotContain("Rate us", Printed);
    }

    [Fact]
    public void StarsGoByThirdsOfTheLimitAndAReplayKeepsTheBest()
    {
        StartMission();
        // Worked with mission 1's 60 s limit: 25 s is past a third (20 s) but not two thirds (40
        // s), so two stars. Mission 2 allows 120 s, and 85 s is past 80 s, so one star.
        Wait(25f);
        Park();
        Assert.Equal(new[] { Color.yellow, Color.yellow, Color.grey }, Stars("WinStar"));
        StartMission(2);
        Wait(85f);
        Park();
        Assert.Equal(new[] { Color.yellow, Color.grey, Color.grey }, Stars("WinStar"));
        Assert.Equal(1, PlayerPrefs.GetInt("StarsFor_2"));
        StartMission();
        Park();
        Assert.Equal(3, PlayerPrefs.GetInt("StarsFor_1"));
        // A slower replay after a three-star win still shows three stars and leaves StarsFor_1 at
        // 3, so the panel shows the kept best.
        StartMission();
        Wait(25f);
        Park();
        Assert.Equal(new[] { Color.yellow, Color.yellow, Color.yellow }, Stars("WinStar"));
        Assert.Equal(3, PlayerPrefs.GetInt("StarsFor_1"));
    }

    [Fact]
    public void EveryFailEndsOnTheLosePanelWithItsReason()
    {
        // Each case pairs an action with the Reason label it must leave. All cases end on LoseGame
        // without the Revive that a time out offered.
        var fails = new (Action act, string reason)[]
        {
            (() => Host.Collide(Find("1/Car"), Find("Pedestrian")), "Civilian Casuality"),
            (() => Host.Collide(Find("RanAwayCollider"), Find("Enemy1/Body")), "Criminal Has ran away"),
            (() => Host.Collide(Find("1/Car"), Find("Cliff")), "You Crashed!"),
            (() => Program.Run("move 1/Car 0 -100 0 17"), "You Crashed!"),
            (() => { Call("GameManager", "BlastTheCar"); Wait(3.1f); }, "Car Crashed"),
            (() =>
            {
                // Barrier entering the car prints a marker line. After that, one Road contact and
                // eight Barrier hits do not lose, but the two further Barrier hits do.
                Host.Collide(Find("Barrier"), Find("1/Car"));
                Assert.Contains("idarrrr", Printed);
                for (int i = 0; i < 9; i++)
                    Host.Collide(Find("1/Car"), Find(i == 0 ? "Road" : "Barrier"));
                Assert.False(Active("LoseGame"));
                Host.Collide(Find("1/Car"), Find("Barrier"));
                Host.Collide(Find("1/Car"), Find("Barrier"));
            }, "Car Crashed")
        };
        for (int i = 0; i < fails.Length; i++)
        {
            // Host.Reset runs between cases as in Play's constructor, but the captured output is
            // not cleared. The lose-sound count must therefore equal the cases run so far, which
            // means one sound per fail.
            Host.Reset();
            StartMission();
            fails[i].act();
            Assert.Equal(fails[i].reason, Text("Reason"));
            Assert.True(Active("LoseGame"));
            Assert.False(Active("Revive"));
            Assert.Equal(1, PlayerPrefs.GetInt("FailedIT1"));
            Assert.Equal(i + 1, Regex.Matches(Printed, "Sound: GameLose").Count);
        }
    }

    [Fact]
    public void TheFirstEntryIntoAPickupScoresOnce()
    {
        StartMission();
        // A second trigger by the same coin adds nothing, so cash is 350 either way.
        Host.Trigger(Find("Coin"), Find("1/Car"));
        Host.Trigger(Find("Coin"), Find("1/Car"));
        Assert.Equal(350, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal("350", Text("MainScore"));
    }

    [Fact]
    public void EnemiesAreCopiedHiddenAndKilledForCashUntilTheWin()
    {
        StartMission();
        GameManager gm = Get<GameManager>("GameManager");
        GameObject[] enemies = { Find("Enemy1"), Find("Enemy2") };
        // The test nulls its own array slot after AssignEnemies, yet HideEnemies still hides
        // Enemy2, so GameManager keeps a copy of the array.
        gm.AssignEnemies(enemies);
        enemies[1] = null;
        Call("GameManager", "HideEnemies");
        Assert.False(Active("Enemy1"));
        Assert.False(Active("Enemy2"));
        // The first KillEnemies pays 350 without a win, and the second call wins.
        Call("GameManager", "KillEnemies");
        Assert.Equal(350, PlayerPrefs.GetInt("TotalCash"));
        Assert.False(Active("WinGame"));
        Call("GameManager", "KillEnemies");
        Assert.True(Active("WinGame"));
    }

    [Fact]
    public void PauseResumeAndTakeControls()
    {
        StartMission();
        // Pausing stops time, hides bike 1 and the HUD, and shows an interstitial. ResumeGame
        // restores all three.
        Call("GameManager", "PauseGame");
        Assert.True(Active("Pause"));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Active("1"));
        Assert.False(Active("Hud0"));
        Assert.Contains("Ads: interstitial shown", Printed);
        Call("GameManager", "ResumeGame");
        Assert.False(Active("Pause"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Active("1"));
        Assert.True(Active("Hud0"));
        // TakeControls hides the bike and HUD as pause does and leaves GameManager.Paused set.
        Call("GameManager", "TakeControls");
        Assert.False(Active("1"));
        Assert.False(Active("Hud0"));
        Assert.True(GameManager.Paused);
    }

    [Fact]
    public void MenuRestartNextMissionAndRetryLoadTheirScenes()
    {
        StartMission();
        // The menu load shows the Lading panel and grows LoadingBar within 0.04 s. The new scene
        // is current after another 0.1 s.
        Call("GameManager", "MainMenu");
        Assert.True(Active("Lading"));
        Wait(0.04f);
        Assert.True(Find("LoadingBar").transform.localScale.x > 0);
        Wait(0.1f);
        Assert.Equal("MainMenu", Host.SceneName);
        StartMission();
        Call("GameManager", "Restart");
        Wait(0.1f);
        Assert.Equal("Tracks", Host.SceneName);
        PlayerPrefs.SetInt("Mission", 15);
        Load("City Test scaled");
        // At mission 15, NextMission keeps the number and reloads the same scene. At mission 2 in
        // Jungle it advances to 3.
        Call("GameManager", "NextMission");
        Wait(Host.FrameTime);
        Assert.Equal(15, PlayerPrefs.GetInt("Mission"));
        Assert.Equal("City Test scaled", Host.SceneName);
        PlayerPrefs.SetInt("Mission", 2);
        Load("Jungle");
        Call("GameManager", "NextMission");
        Wait(0.04f);
        Assert.Equal(3, PlayerPrefs.GetInt("Mission"));
        // FromLose is 1 for one frame and 0 the next. The lose replay skips Help and, after the
        // countdown, shows level 3 unpaused.
        Call("MissionHandler", "PlayThisMission_Lose");
        Wait(Host.FrameTime);
        Assert.Equal(1, PlayerPrefs.GetInt("FromLose"));
        Wait(Host.FrameTime);
        Assert.Equal(0, PlayerPrefs.GetInt("FromLose"));
        Assert.False(Active("Help"));
        Wait(4.5f);
        Assert.Equal("3", Text("LevelNumber"));
        Assert.False(GameManager.Paused);
    }

    [Fact]
    public void AVideoAfterATimeOutRevivesAndAnyOtherWinsIntoTheNextMission()
    {
        StartMission();
        Wait(60f);
        // Revive after a time out closes LoseGame, unpauses the game and sets the timer to 40.
        Call("GameManager", "Revive");
        Assert.False(Active("LoseGame"));
        Assert.False(GameManager.Paused);
        Assert.Equal(40f, Timer.timer, 0);
        // A Revive without a time out wins instead, and within 0.04 s Mission and the shown number
        // move on to 2.
        Call("GameManager", "Revive");
        Assert.True(Active("WinGame"));
        Wait(0.04f);
        Assert.Equal(2, PlayerPrefs.GetInt("Mission"));
        Assert.Equal("2", Text("MissionNumber"));
    }
}
