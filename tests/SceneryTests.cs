/*
 * Checks scene pieces apart from mission flow: car cameras, the intro flight, mirrors, input
 * layouts and options, lives, the taxi, notifications, sounds, post-effect materials and the wheel
 * demo. Each test loads Jungle, Store or Wheel, or starts a mission, then sends messages and reads
 * object state through Play's helpers.
 */
using UnityEngine;
using Xunit;

public class SceneryTests : Play
{
    /// <summary>
    /// Reads the local z of the Cam under a numbered car camera's Pivot, and each camera has its
    /// own distance.
    /// </summary>
    static float CamZ(int camera)
    {
        return Find("CarCamera" + camera + "/Pivot/Cam").transform.localPosition.z;
    }

    [Fact]
    public void SwitchCamerasCyclesSavesAndShowsTheDashboardOnTheLast()
    {
        StartMission();
        // Worked cycle: 0 to 1 (z 7), 1 to 2 (z 7.54, dashboard on), then 2 back to 0 (z 0).
        // CarCamera stores the index reached.
        Call("GameManager", "SwitchCameras");
        Assert.True(Active("CarCamera1"));
        Assert.False(Active("CarCamera0"));
        Assert.Equal(1, PlayerPrefs.GetInt("CarCamera"));
        Assert.Equal(7f, CamZ(1));
        Assert.False(Active("DashBoard"));
        Call("GameManager", "SwitchCameras");
        Assert.Equal(7.54f, CamZ(2));
        Assert.True(Active("DashBoard"));
        Call("GameManager", "SwitchCameras");
        Assert.True(Active("CarCamera0"));
        Assert.Equal(0, PlayerPrefs.GetInt("CarCamera"));
        Assert.Equal(0f, CamZ(0));
        Assert.False(Active("DashBoard"));
    }

    [Fact]
    public void TheIntroCameraFliesFromTheStartOverTheLevelsCheckpoints()
    {
        Load("Jungle");
        Transform intro = Find("IntroCamera").transform;
        // Distances to the level's points after 1 s and 3.3 s check the intro camera's path to one
        // decimal.
        Wait(1f);
        Assert.Equal(25.7f, (Find("Level1/Point1").transform.position - intro.position).magnitude, 1);
        Wait(2.3f);
        Assert.Equal(22.4f, (Find("Level1/Point2").transform.position - intro.position).magnitude, 1);
    }

    [Fact]
    public void MirrorsToggleTheAspectIsSetAndRefreshStraightensTheCar()
    {
        Load("Jungle");
        // OnClick toggles both mirror textures off, on and off again. TurnON then forces them on
        // whatever the state.
        Call("Mirrors", "OnClick");
        Assert.False(Get<UITexture>("MirrorLeft").enabled);
        Assert.False(Get<UITexture>("MirrorRight").enabled);
        Call("Mirrors", "OnClick");
        Assert.True(Get<UITexture>("MirrorLeft").enabled);
        Call("Mirrors", "OnClick");
        Call("Mirrors", "TurnON");
        Assert.True(Get<UITexture>("MirrorRight").enabled);
        Assert.Equal(1.6f, Camera.main.aspect);
        // Tilting the car 40 degrees on z and sending Refresh sets all its local angles to zero.
        Find("1/Car").transform.localEulerAngles = new Vector3(0, 0, 40);
        Call("GameManager", "Refresh");
        Assert.True(Find("1/Car").transform.localEulerAngles == Vector3.zero);
    }

    /// <summary>
    /// True when, of the three layout markers, only the named one is itself active.
    /// </summary>
    static bool Only(string on)
    {
        return System.Array.TrueForAll(new[] { "SteerOn", "TiltOn", "ButtonsOn" }, o => Find(o).activeSelf == (o == on));
    }

    [Fact]
    public void InputOptionsSetTheLayoutIntensityAndChallenge()
    {
        Load("Jungle");
        Assert.True(Active("Controls"));
        // Tilt stores INPUT 2 and InputSet 1 and moves Hud9 to x -490. Steer moves Hud9 to 321.3,
        // and buttons stores INPUT 3.
        Call("InputOptions", "InputOption_Tilt");
        Assert.Equal(2, PlayerPrefs.GetInt("INPUT"));
        Assert.Equal(1, PlayerPrefs.GetInt("InputSet"));
        Assert.True(Only("TiltOn"));
        Assert.Equal(-490f, Find("Hud9").transform.localPosition.x);
        Call("InputOptions", "InputOption_steer");
        Assert.True(Only("SteerOn"));
        Assert.Equal(321.3f, Find("Hud9").transform.localPosition.x);
        Call("InputOptions", "InputOption_buttons");
        Assert.Equal(3, PlayerPrefs.GetInt("INPUT"));
        Assert.True(Only("ButtonsOn"));
        // The slider's value is saved only when ChangeIntensity is sent.
        Get<UISlider>("Intensity").value = 0.4f;
        Call("InputOptions", "ChangeIntensity");
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("Intensity"));
        Call("InputOptions", "OpenInputControls");
        Assert.False(Active("Hud0"));
        // Cancel closes the controls panel, unpauses the game, and shows the steering and race
        // buttons with gears in use.
        Call("InputOptions", "Cancel");
        Assert.False(Active("Controls"));
        Assert.False(GameManager.Paused);
        Assert.True(Active("Left"));
        Assert.True(Active("HUD/RaceBtn"));
        Assert.False(Active("NoGear"));
        Call("InputOptions", "O");
        // The default of 5 tells a stored 0 apart from a missing key.
        Assert.Equal(0, PlayerPrefs.GetInt("Challenge", 5));
        Assert.True(Active("Controls"));
        // Solo stores Challenge 1, hides Enemy1 and closes the challenge panel.
        Call("InputOptions", "Challenges_Solo");
        Assert.Equal(1, PlayerPrefs.GetInt("Challenge"));
        Assert.False(Active("Enemy1"));
        Assert.False(Active("Challenges"));
    }

    [Fact]
    public void AnyOtherInputFallsThroughToButtonsAndGearZeroHidesTheGearControls()
    {
        // InputSet 1 skips the controls panel at load. Gear 0 turns the gear toggle and brake
        // button off.
        PlayerPrefs.SetInt("InputSet", 1);
        PlayerPrefs.SetInt("Gear", 0);
        Load("Jungle");
        Assert.False(Active("Controls"));
        Assert.False(Get<UIToggle>("UseGear").value);
        Assert.False(Active("BrakeBtn"));
        // Worked: INPUT 1 gives steer and 2 gives tilt, while 7 falls through to buttons and is
        // the only case that shows Left.
        foreach (int input in new[] { 1, 2, 7 })
        {
            PlayerPrefs.SetInt("INPUT", input);
            Call("InputOptions", "StartGameNow");
            Assert.Equal(input == 7, Active("Left"));
            Assert.True(Only(input == 1 ? "SteerOn" : input == 2 ? "TiltOn" : "ButtonsOn"));
        }
        Assert.True(Active("NoGear"));
        Assert.False(Active("HUD/RaceBtn"));
        // EnableDisable(true) shows Park and hides Hud8 and Hud9.
        Get<GameManager>("GameManager").EnableDisable(true);
        Assert.True(Active("Park"));
        Assert.False(Active("Hud8"));
        Assert.False(Active("Hud9"));
    }

    [Fact]
    public void ReduceLifeGreysOneIconAndResetLifeWhitensAll()
    {
        Load("Jungle");
        // ReduceLife with 1 greys only Life2, and ResetLife whitens it again.
        Call("GameManager", "ReduceLife", 1);
        Assert.Equal(Color.gray, Get<UITexture>("Life2").color);
        Assert.Equal(Color.white, Get<UITexture>("Life1").color);
        Call("GameManager", "ResetLife");
        Assert.Equal(Color.white, Get<UITexture>("Life2").color);
    }

    [Fact]
    public void TheTaxiPicksUpAtTheMissionsPointAndDropsOff()
    {
        Load("Jungle");
        Assert.True(Active("Pick1"));
        // The pickup point follows Mission: 1 shows Pick1, and 2 shows only Pick2.
        PlayerPrefs.SetInt("Mission", 2);
        Load("Jungle");
        Assert.True(Active("Pick2"));
        Assert.False(Active("Pick1"));
        // The first CarParked picks up: Pick2 goes off, Drop2 comes on, the passenger walks and
        // Hud0 hides. The second CarParked drops off.
        Call("Taxi", "CarParked");
        Assert.False(Active("Pick2"));
        Assert.True(Active("Drop2"));
        Assert.Equal("PassengerWalk", Get<Animator>("Passenger2").runtimeAnimatorController.name);
        Assert.False(Active("Hud0"));
        Call("Taxi", "CarParked");
        Assert.False(Active("Drop2"));
    }

    [Fact]
    public void ANotificationShowsItsMessageForASecond()
    {
        Load("Store");
        Get<Notification>("Notification").MyText("Hello");
        Assert.True(Active("Notification"));
        Assert.Equal("Hello", Text("NotificationLabel"));
        // The message is shown at 0.9 s and hidden by 1.1 s, so it lasts about one second.
        Wait(0.9f);
        Assert.True(Active("Notification"));
        Wait(0.2f);
        Assert.False(Active("Notification"));
    }

    [Fact]
    public void SoundsPlayTheCuesWhileSoundIsOnAndTheEngineUntilCleared()
    {
        Load("Jungle");
        foreach (int cue in new[] { 3, 2, 1, 0 })
            Call("Sounds", "Play_Go", cue);
        Call("Sounds", "Play_GameWin");
        Call("Sounds", "Play_GameLose");
        // With Sound 0, Play_Go prints nothing. Play_Engine still prints and sets the clip, which
        // StopAllAudios clears.
        PlayerPrefs.SetInt("Sound", 0);
        Call("Sounds", "Play_Go", 3);
        Call("Sounds", "Play_Engine");
        Assert.EndsWith("Sound: Three\nSound: Two\nSound: One\nSound: Go\nSound: GameWin\nSound: GameLose\nSound: Engine\n", Printed.Replace("\r", ""));
        Assert.Equal("Engine", Get<AudioSource>("Sounds").clip.name);
        Call("Sounds", "StopAllAudios");
        Assert.Null(Get<AudioSource>("Sounds").clip);
    }

    [Fact]
    public void PostFXMaterialsAreMadeOncePerShaderAndDisposed()
    {
        Load("Wheel");
        var factory = new UnityEngine.PostProcessing.MaterialFactory();
        Material bloom = factory.Get("Hidden/Post FX/Bloom");
        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Equal(HideFlags.DontSave, bloom.hideFlags);
        // Get caches by shader name, so the same name returns the same material and an unknown
        // shader throws.
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        Assert.Throws<System.ArgumentException>(() => factory.Get("Hidden/Post FX/None"));
        factory.Dispose();
        Host.Step();
        // Unity's == is true for a destroyed object, so the disposed material compares to null and
        // the next Get makes a new one.
        Assert.True(bloom == null);
        Assert.NotSame(bloom, factory.Get("Hidden/Post FX/Bloom"));
    }

    [Fact]
    public void HoldingUpOrDownSpinsTheWheelAndClampsTheMotionAmount()
    {
        Load("Wheel");
        Material motion = Get<Renderer>("Wheel/MotionVectors").material;
        int amount = Shader.PropertyToID("_MotionAmount");
        Host.Hold(KeyCode.UpArrow, true);
        Wait(0.2f);
        // Holding Up gives 0.2 after 0.2 s, and the amount is clamped at 0.25. Holding Down for 4
        // s drives it to -0.25.
        Assert.Equal(0.2f, motion.GetFloat(amount), 3);
        Wait(2f);
        Host.Hold(KeyCode.UpArrow, false);
        // After Up is held for 2.2 s, the wheel spins at -100 on x.
        Assert.Equal(-100f, Get<Rigidbody>("Wheel").angularVelocity.x, 2);
        Assert.Equal(0.25f, motion.GetFloat(amount), 3);
        Host.Hold(KeyCode.DownArrow, true);
        Wait(4f);
        Assert.Equal(-0.25f, motion.GetFloat(amount), 3);
    }
}
