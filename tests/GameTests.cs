using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so Printed counts only lines written during the
    /// current test.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    // Starts a scene as the start does, with the menu's splash not yet seen and no input held.
    void Load(string scene, int vrMode = 0)
    {
        // Output is redirected before the scene loads, so the "LoadLevel" line is captured as
        // well.
        Console.SetOut(output);
        // The field is private and static, so it is reached by reflection; if the field is
        // renamed, GetField returns null and every test fails here.
        typeof(menu).GetField("splash_done", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        // Axis values persist across steps and across tests, so one test's held "Vertical" would
        // otherwise keep moving the next test's player.
        Input.axes.Clear();
        Engine.quit = false;
        // Read from PlayerPrefs, which is not cleared between scenes. Tests may change it
        // mid-scene, as the VR walk test does.
        PlayerPrefs.SetInt("VRMode", vrMode);
        Program.Load(scene);
    }

    static void Do(params string[] lines) { foreach (string line in lines) Program.Do(line); }
    /// <summary>
    /// GameObject.Find sees only active objects, so this throws for a name that is inactive or
    /// missing.
    /// </summary>
    static Vector3 At(string name) => GameObject.Find(name).transform.position;
    /// <summary>
    /// Compares only x and z, within 0.1, so height is ignored.
    /// </summary>
    static void Near(float x, float z, Vector3 p) { Assert.Equal(x, p.x, 0.1f); Assert.Equal(z, p.z, 0.1f); }
    /// <summary>
    /// The trailing space stops "splash" from matching a longer name that begins the same way.
    /// </summary>
    static bool Drew(string name) => Engine.drawn.Any(d => d.StartsWith(name + " "));
    static AdService Ads => GameObject.Find("ads").GetComponent<AdService>();
    /// <summary>
    /// Whichever walker the scene uses, this reads the name of the texture on its marker material.
    /// </summary>
    static string Marker => (GameObject.Find("Player").GetComponent<walk>()?.mat ?? GameObject.Find("Player").GetComponent<walk_simple>().mat).mainTexture.name;
    static int Animer => GameObject.Find("Raptor").GetComponent<Animator>().GetInteger("animer");
    static bool Shown(string name) => GameObject.Find(name).GetComponent<GUITexture>().enabled;
    /// <summary>
    /// Trim removes the carriage return left when lines end in "\r\n".
    /// </summary>
    int Printed(string line) => output.ToString().Split('\n').Count(l => l.Trim() == line);

    [Fact]
    public void MenuShowsTheSplashForTwoSecondsThenTheMenu()
    {
        Load("main_menu");
        // 50 steps, then one step for the key, then 45 steps, for 1.92 s in all: still inside the
        // two-second splash, so the Escape is ignored.
        Do("wait 1", "key Escape", "wait 0.9");
        Assert.True(Drew("splash"));
        Assert.Null(GameObject.Find("remove_ad_btn"));
        // 2.12 s, just past the splash.
        Do("wait 0.2");
        Assert.True(Drew("patti") && Drew("button play_btn") && Drew("button iii"));
        Assert.False(Drew("quit_bg"));
        Assert.NotNull(GameObject.Find("remove_ad_btn"));
        Assert.True(Ads.banner);
    }

    [Fact]
    public void PlayShowsAnInterstitialAndLoadsTheJungleAboutSixSecondsLater()
    {
        Load("main_menu");
        // The mouse is stored as (673, 201), and GUI.Button flips it back to 599 to test the play
        // button's rect.
        Do("wait 2.1", "click 673 599", "wait 0.1");
        Assert.Equal(1, Printed("analytics: Main Menu Play Button"));
        Assert.Equal(1, Printed("ads: interstitial shown"));
        Assert.NotNull(GameObject.Find("load"));
        // About 7.74 s of game time: 2.1 + 0.04 for the click + 0.1 + 5.5. The jungle must not
        // have loaded yet, and 0.6 s later it must have.
        Do("wait 5.5");
        Assert.Equal("main_menu", Engine.scene);
        Do("wait 0.6");
        Assert.Equal("jungle_vr", Engine.scene);
    }

    [Fact]
    public void EscapeAfterTheSplashOpensTheQuitScreenWhoseNoClosesAndYesQuits()
    {
        Load("main_menu");
        Do("wait 2.1", "key Escape");
        Assert.True(Drew("quit_bg"));
        Assert.False(Ads.banner);
        Assert.True(Ads.nativeAd);
        // Mouse y 500 from the top; the No button is at x 1080 and the Yes button at x 840 below.
        Do("click 1080 500", "wait 0.02");
        Assert.False(Drew("quit_bg"));
        Assert.True(Ads.banner);
        Assert.False(Ads.nativeAd);
        // The first Escape reopens the quit screen and the second closes it without quitting.
        Do("key Escape", "key Escape");
        Assert.False(Drew("quit_bg"));
        Assert.False(Engine.quit);
        Do("key Escape", "click 840 500");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PrivacyButtonOpensThePanelAndShowPPFalseClosesIt()
    {
        Load("main_menu");
        Do("wait 2.1", "click 1232 47", "wait 0.02");
        Assert.NotNull(GameObject.Find("ppCanvas"));
        Assert.False(Drew("patti"));
        // "false" is parsed as a bool before it is passed to showPP.
        Do("send menu showPP false", "wait 0.02");
        Assert.Null(GameObject.Find("ppCanvas"));
        Assert.True(Drew("patti"));
    }

    [Fact]
    public void RemoveAdsAsksTheBillingServiceWhichAnswersUnpaid()
    {
        Load("main_menu");
        // One step first, because a scene's Awake and Start run only on the first Engine.Step; a
        // message sent before that would reach a script that has not started.
        Do("wait 0.02", "send menu RemoveAds remove_ads");
        Assert.Equal(1, Printed("billing: remove_ads unpaid, nothing unlocked"));
        Assert.DoesNotContain("has no receiver", output.ToString());
    }

    [Fact]
    public void SimpleModeShowsAnInterstitialAndLoadsTheSimpleJungleAfterSixSeconds()
    {
        Load("main_menu");
        Do("wait 0.02", "send menu smode");
        Assert.Equal(1, Printed("ads: interstitial shown"));
        // 5.9 s after smode the menu is still up, and by 6.1 s the simple jungle has loaded.
        Do("wait 5.9");
        Assert.Equal("main_menu", Engine.scene);
        Do("wait 0.2");
        Assert.Equal("Dino_Jungle_patch4", Engine.scene);
    }

    [Fact]
    public void VrWalkFollowsTheFlattenedGazeOrTheVerticalAxisByMode()
    {
        Load("jungle_vr");
        Do("look 60 90", "wait 1");
        // 2.5 equals speed 5 × cos 60°, the horizontal share of a gaze pitched down 60° and turned
        // to +x, over one second.
        Near(2.5f, 0, At("Player"));
        PlayerPrefs.SetInt("VRMode", 1);
        Do("look 0 0", "wait 1");
        Near(2.5f, 0, At("Player"));
        // In mode 1 the test expects 5 units a second along z whatever the axis size: +5 after 1 s
        // at 0.5, then -10 over 2 s at -1.
        Do("axis Vertical 0.5", "wait 1");
        Near(2.5f, 5, At("Player"));
        Do("axis Vertical -1", "wait 2");
        Near(2.5f, -5, At("Player"));
    }

    [Fact]
    public void GazeOnPaonHaltsTheWalkIgnoresRepeatsForTwoSecondsAndALaterGazeWalksAgain()
    {
        Load("jungle_vr");
        // Each look lasts 15 steps; the marker must still read red 0.3 s into the second look and
        // green 0.3 s later.
        Do("look 80 0", "wait 0.3", "look 0 0", "wait 0.3", "look 80 0", "wait 0.3");
        Assert.Equal("red", Marker);
        Do("wait 0.3");
        Assert.Equal("green", Marker);
        Do("wait 1");
        Assert.Equal("green", Marker);
        Do("look 0 0");
        Vector3 halted = At("Player");
        Do("wait 1");
        Assert.Equal(halted, At("Player"));
        // 0.55 s is 28 steps.
        Do("look 80 0", "wait 0.55");
        Assert.Equal("red", Marker);
        Do("look 0 0", "wait 1");
        // Once the gaze leaves Paon again, the walk resumes at 5 units a second along z.
        Near(halted.x, halted.z + 5, At("Player"));
    }

    [Theory]
    [InlineData("jungle_vr")]
    [InlineData("Dino_Jungle_patch4")]
    public void EscapePausesUntilResumeOrEscapeAndTheMenuButtonLoadsTheMainMenu(string scene)
    {
        Load(scene);
        // The axis is set before pausing so that, after the resume, the player can be seen moving
        // again.
        Do("axis Vertical 1", "key Escape");
        Vector3 paused = At("Player");
        Do("wait 1");
        // A time scale of 0 makes every deltaTime 0 and stops Engine.time, so nothing moves and no
        // timer falls due.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Drew("gp_tex"));
        Assert.Equal(paused, At("Player"));
        Do("key Escape", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Near(0, paused.z + 5, At("Player"));
        // x 1085 on the row 500 from the top is the resume button, and x 845 on the same row loads
        // the main menu.
        Do("key Escape", "click 1085 500", "wait 0.02");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Drew("gp_tex"));
        Do("key Escape", "click 845 500", "wait 0.02");
        Assert.Equal("main_menu", Engine.scene);
        // Time.timeScale is static and Load does not reset it, so leaving by the menu must restore
        // 1 itself.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SimpleWalkMovesAlongTheGazeWhileTheButtonIsHeldElseByTheAxes()
    {
        Load("Dino_Jungle_patch4");
        // Here a held gaze turns the marker green without moving the player.
        Do("look 80 0", "wait 0.6");
        Assert.Equal("green", Marker);
        Near(0, 0, At("Player"));
        // Facing +x with the walk button held, the player moves +5 along the gaze even though the
        // Vertical axis says -1.
        Do("look 0 90", "send Player PointerDownWalkButton", "axis Vertical -1", "wait 1");
        Near(5, 0, At("Player"));
        // Once the button is released, Vertical -1 moves relative to the camera's facing, back 5
        // along -x.
        Do("send Player PointerUpWalkButton", "wait 1");
        Near(0, 0, At("Player"));
        Do("look 0 0", "axis Vertical 0", "axis Horizontal 1", "wait 1");
        Near(5, 0, At("Player"));
        Do("axis Horizontal -1", "wait 1");
        Near(0, 0, At("Player"));
    }

    [Fact]
    public void GazeMarkerSitsAheadOfTheCameraBelowThePlayerFacingTheCamera()
    {
        Load("jungle_vr", vrMode: 2);
        Do("look 30 45", "wait 0.02");
        // The expected 0.92 equals 1.5 × cos 30° × sin 45°, on both x and z.
        Near(0.92f, 0.92f, At("Paon"));
        Assert.Equal(0, At("Paon").y, 0.01f);
        // 225 is the gaze's yaw of 45 plus 180, so the marker faces back toward the camera.
        Assert.Equal(225, GameObject.Find("Paon").transform.eulerAngles.y, 0.1f);
    }

    [Fact]
    public void DinosaurRoarsOnTheSecondFrameThenEveryTwentySeconds()
    {
        Load("jungle_vr", vrMode: 2);
        Do("wait 0.02");
        Assert.Equal(0, Printed("AudioSource Raptor plays"));
        // The roar must come on the second frame; then 19.9 s more pass without a second roar, and
        // 0.2 s after that the second roar has played.
        Do("wait 0.02", "wait 19.9");
        Assert.Equal(1, Printed("AudioSource Raptor plays"));
        Do("wait 0.2");
        Assert.Equal(2, Printed("AudioSource Raptor plays"));
    }

    [Fact]
    public void TrexWalksThreeUnitsASecondAlongMinusZAndNotWhilePaused()
    {
        Load("jungle_vr", vrMode: 2);
        Do("wait 1");
        // From z 60, 3 units in one second.
        Near(10, 57, At("Trex"));
        Do("key Escape", "wait 1");
        Near(10, 57, At("Trex"));
    }

    [Theory]
    [InlineData(true, new[] { 1, 2, 3, 1, 2 })]
    [InlineData(false, new[] { 1, 2, 3 })]
    public void RaptorGoesToTheWaypointsInOrderAndLoopsOrHaltsAtTheLast(bool loop, int[] order)
    {
        Load("jungle_vr", vrMode: 2);
        GameObject.Find("Raptor").GetComponent<waypoint>().loop = loop;
        var reached = new List<int>();
        // Samples once a second for 120 s. At 2 units a second in straight lines, the legs take
        // 20, 20, 20 and about 28 s, so the fifth arrival near 108 s falls within the window.
        for (int second = 0; second < 120; second++)
        {
            Do("wait 1");
            for (int i = 1; i <= 3; i++)
            {
                Vector3 p = At("waypoint " + i) - At("Raptor");
                // An arrival counts when the raptor is within 10 units horizontally; LastOrDefault
                // gives 0 on an empty list, which matches no waypoint, and the check stops one
                // stay from counting twice.
                if (MathF.Sqrt(p.x * p.x + p.z * p.z) < 10 && reached.LastOrDefault() != i) reached.Add(i);
            }
        }
        Assert.Equal(order, reached.Take(5));
        Vector3 end = At("Raptor");
        Do("wait 1");
        // Looping keeps the raptor moving after two minutes, while halting leaves it standing at
        // the last waypoint.
        Assert.Equal(loop, !end.Equals(At("Raptor")));
    }

    [Fact]
    public void ViewerArrowsStepAnimerAndShowOrHideThemselves()
    {
        Load("viewer");
        // Mouse (1056, 112) hits the right arrow and (288, 112) the left, inside the left inset
        // (256, 80, 64, 64).
        Do("wait 0.02", "click 1056 688");
        Assert.Equal(1, Animer);
        Assert.True(Shown("leftButton"));
        Do("click 288 688");
        Assert.Equal(0, Animer);
        Assert.False(Shown("leftButton"));
        // At 0 the left arrow is disabled, so Engine.Step does not click it and animer stays 0.
        Do("click 288 688");
        Assert.Equal(0, Animer);
        for (int i = 0; i < 7; i++) Do("click 1056 688");
        Assert.Equal(7, Animer);
        Assert.True(Shown("rightButton"));
        // At 8 the right arrow hides, so the second click does nothing.
        Do("click 1056 688", "click 1056 688");
        Assert.Equal(8, Animer);
        Assert.False(Shown("rightButton"));
        Do("click 288 688");
        Assert.Equal(7, Animer);
        Assert.True(Shown("rightButton"));
    }

    [Fact]
    public void HelpButtonTogglesTheAnimationListLaidOutFromTheScreenSize()
    {
        Load("viewer");
        Do("wait 0.02");
        // On 1280 by 800: 256 = 1280/5, 80 = 800/10. For helpbutton, 1152 = 0.9 × 1280, 640 = 0.8
        // × 800 and 76.8 = 0.06 × 1280. animationList is centred: (1280 - 581.6)/2 = 349.2 and
        // (800 - 400)/2 = 200.
        Assert.Equal("(256, 80, 64, 64)", GameObject.Find("leftButton").GetComponent<GUITexture>().pixelInset.ToString());
        Assert.Equal("(1152, 640, 76.8, 76.8)", GameObject.Find("helpbutton").GetComponent<GUITexture>().pixelInset.ToString());
        Assert.Equal("(349.2, 200, 581.6, 400)", GameObject.Find("animationList").GetComponent<GUITexture>().pixelInset.ToString());
        // Mouse y 800 - 122 = 678 lies within helpbutton's 640 to 716.8.
        Do("click 1190 122");
        Assert.True(Shown("animationList"));
        Do("click 1190 122");
        Assert.False(Shown("animationList"));
    }

    [Fact]
    public void DragOrbitsTheCameraAroundRaptorWithThePitchClamped()
    {
        Load("viewer");
        Do("wait 1");
        Assert.Equal(new Vector3(0, 3, -10), At("Main Camera"));
        // Mouse X 1.8 for ten frames moves the camera a quarter turn around the raptor at radius
        // 10, keeping its height of 3.
        Do("drag 18 0");
        Near(-10, 0, At("Main Camera"));
        Assert.Equal(3, At("Main Camera").y, 0.01f);
        // A drag of -100 on Mouse Y would pitch far past 80, so the check at 80 shows the clamp.
        Do("drag 0 -100");
        Assert.Equal(80, GameObject.Find("Main Camera").transform.eulerAngles.x, 0.1f);
        Near(1.22f, 0, At("Main Camera"));
        Assert.Equal(10.37f, At("Main Camera").y, 0.01f);
    }
}
