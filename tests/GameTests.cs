/*
 * Plays whole rounds of the example game: it launches through Program.Launch, steps Engine frames
 * and feeds Program.Command the text commands a player would type, then checks scene objects,
 * ScoreBoard fields and what was printed. Play deletes saved prefs and clears the deferred sign-in
 * flag before each launch. Launch nulls static delegate fields so scripts from an earlier launch
 * stop getting events. Printed redirects Console.Out around any action so assertions can search
 * the output. Started builds on Play to reach a running round with the marker found, and Then
 * continues the same scene with more commands.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Rounds played through the example's scene and the commands a player types.</summary>
public class GameTests
{
    /// <summary>
    /// A straight vertical swipe from screen point (320,200) to (320,500); with the marker at 0 1.5
    /// -12 the tests expect each one to make a 2-point shot.
    /// </summary>
    const string Throw = "swipe 320 200 320 500";

    /// <summary>Launches the example as a player would, with no saved PlayerPrefs and no sign-in
    /// choice yet, then runs the commands; returns what it printed.</summary>
    static string Play(string gameMode, string throwMode, params string[] commands)
    {
        // Deleting the prefs file keeps a tutorial skip or best chain saved by an earlier test
        // from leaking in; File.Delete does nothing when the file is absent.
        File.Delete("PlayerPrefs.txt");
        GameCommunity.deferred = false;
        return Printed(() =>
        {
            Launch(gameMode, throwMode);
            // A tenth of a second lets the launch's start-up frames run, up to the main menu,
            // before any command is given.
            Engine.Run(0.1f);
            foreach (string command in commands) Program.Command(command);
        });
    }

    /// <summary>Program.Launch as in a new process: the static events that the last launch's
    /// scripts subscribed to are gone.</summary>
    static void Launch(params string[] args)
    {
        // Only private static fields of delegate type on these two classes are nulled; static
        // events on any other class keep their subscribers.
        foreach (Type type in new[] { typeof(ScoreBoard), typeof(FingerGestures) })
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                if (typeof(Delegate).IsAssignableFrom(field.FieldType)) field.SetValue(null, null);
        Program.Launch(args);
    }

    static string Started(string gameMode, string throwMode = "Arc")
    {
        // Starts play, answers the sign-in prompt with "later", closes the tutorial with
        // StartGame, then reports the marker found at 0 1.5 -12, which later tests show as 2 Point
        // Range.
        return Play(gameMode, throwMode, "press PlayAgainButtonClicked", "later", "press StartGame", "found 0 1.5 -12");
    }

    static string Then(params string[] commands)
    {
        // Unlike Play this neither relaunches nor resets prefs, so it continues whatever scene the
        // earlier call left.
        return Printed(() => { foreach (string command in commands) Program.Command(command); });
    }

    internal static string Printed(Action run)
    {
        // The previous writer is put back in finally, so a failing assertion inside run can't
        // leave later tests writing into a dropped buffer.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { run(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    static void Until(Func<bool> condition)
    {
        // Gives up after 600 frames, so a condition that never holds makes the next assertion fail
        // instead of hanging the test.
        for (int frame = 0; frame < 600 && !condition(); frame++) Engine.Frame();
    }

    static MainController Game { get { return MainController.instance; } }
    static ScoreBoard Board { get { return ScoreBoard.instance; } }

    [Fact]
    public void BallDroppedThroughBucketAddsItsPointsAndAMadeShot()
    {
        Play("WallShots", "Arc", "press PlayAgainButtonClicked", "later");
        Transform bucket = GameObject.Find("Bucket").transform;
        // The ball is dropped from 2 units above the bucket, so the make comes from the bucket
        // alone with no throw or aiming involved.
        Object.Instantiate(ThrowBallOnSwipe.instance.ball, bucket.position + Vector3.up * 2, Quaternion.identity);
        Engine.Run(1);
        Assert.Equal(2, Board.Goals);
        Assert.Equal(1, Board.shotsMade);
    }

    [Fact]
    public void LaunchCyclesTheLoadingBallsThenShowsTheMainMenu()
    {
        string printed = Printed(() =>
        {
            Launch();
            // These are looked up before the first frame runs, while they still exist and can be
            // found by name.
            GameObject ball2 = GameObject.Find("Ball2"), ball3 = GameObject.Find("Ball3");
            Engine.Frame();
            Assert.False(ball2.active);
            Assert.False(ball3.active);
            Engine.Run(0.1f);
        });
        Assert.True(Game.MainMenu.active);
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);
        Assert.Contains("camera focus: FOCUS_MODE_CONTINUOUSAUTO", printed);
    }

    [Fact]
    public void PlayWaitsForTheSignInChoiceThenLaterRoundsSetUpAtOnce()
    {
        string printed = Play("WallShots", "Arc", "press PlayAgainButtonClicked");
        Assert.Contains("sign in", printed);
        // Until the sign-in choice is made the round isn't set up, so no wall exists yet.
        Assert.Null(Game.mWall);

        Then("later");
        Assert.NotNull(Game.mWall);
        Assert.True(Game.TutorialMenu.active);

        // With the choice already made, returning home and playing again goes straight to loading
        // the level with no prompt.
        Assert.Contains("Loading New Level", Then("press ReturnButtonClicked", "press PlayAgainButtonClicked"));
    }

    [Fact]
    public void TutorialClosesWithOneBuzzerAndItsSkipIsReadAtTheNextLaunch()
    {
        // StartGame is pressed twice to check that the second press doesn't sound the start buzzer
        // again.
        string printed = Play("WallShots", "Arc", "press PlayAgainButtonClicked", "later", "press StartGame", "press StartGame");
        Assert.False(Game.TutorialMenu.active);
        Assert.True(Game.gamePlaying);
        Assert.Single(printed.Split('\n'), line => line == "sound: buzzer-start");

        Then("press ShowTutorialAgain true");
        // The relaunch keeps the prefs file, so the stored skip is read and the next play starts
        // the round without the tutorial.
        Printed(() => { Launch(); Engine.Run(0.1f); });
        Then("press PlayAgainButtonClicked");
        Assert.True(Game.gamePlaying);
        Assert.False(Game.TutorialMenu.active);
    }

    [Fact]
    public void LostMarkerPausesTheRoundAndFoundResumesIt()
    {
        Play("WallShots", "Arc", "press PlayAgainButtonClicked", "later", "press StartGame");
        // Before any marker is found the camera waits at y -10 and the target's renderer is off.
        Assert.Equal(-10, Camera.main.transform.position.y);
        Assert.False(GameObject.Find("ImageTarget").renderer.enabled);

        Then("found 0 1.5 -12");
        Assert.True(Game.InGameMenu.active);
        Assert.True(GameObject.Find("ImageTarget").renderer.enabled);
        AudioSource crowd = Game.AmbientCrowdAudio.GetComponent<AudioSource>();
        // Forced on so the test can see the clock stand still while paused.
        Game.timerPlaying = true;

        Then("lost");
        float clock = Game.timeElapsed;
        Then("wait 1");
        // With timeScale 0 the clock is frozen, so elapsed time must equal the value read just
        // after "lost".
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(clock, Game.timeElapsed);
        Assert.False(crowd.isPlaying);
        Assert.True(Game.FindTrackerHelpMenu.active);
        Assert.False(Game.InGameMenu.active);

        Then("found 0 1.5 -12", "wait 1");
        Assert.Equal(1, Time.timeScale);
        // After resuming, the one waited second must have added almost a full second to the clock.
        Assert.True(Game.timeElapsed > clock + 0.9f);
        Assert.True(crowd.isPlaying);
        Assert.True(Game.InGameMenu.active);

        // A second marker still seen keeps the round going.
        new GameObject("SecondTarget").AddComponent<DefaultTrackableEventHandler>().OnTrackingFound();
        // Losing the first marker while the second is still tracked leaves timeScale at 1 and the
        // crowd playing.
        Then("lost", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.True(crowd.isPlaying);
    }

    [Fact]
    public void TooCloseShowsThePercentAndBlocksTheThrow()
    {
        // At z -7.5 the label reads 75% and Too Close, and the throw is refused, so no shot is
        // counted.
        string printed = Started("WallShots") + Then("found 0 1.5 -7.5", Throw);
        Assert.True(Game.TooCloseMenu.active);
        Assert.Contains("DistanceLabel: 75%", printed);
        Assert.Contains("PlayerRangeText: Too Close", printed);
        Assert.Equal(0, Board.shotsShot);

        Assert.Contains("PlayerRangeText: 2 Point Range", Then("found 0 1.5 -12"));
        Assert.False(Game.TooCloseMenu.active);

        // With no marker an arc throws nothing, so no shot is counted either.
        ThrowBallOnSwipe.instance.enableTooClose = false;
        // Too-close blocking is turned off first, so only the lost marker can be what stops this
        // throw.
        Then("lost", Throw);
        Assert.Equal(0, Board.shotsShot);
    }

    [Theory]
    [InlineData("Roll")]
    [InlineData("Pitch")]
    public void SwipeThrowsAMovingBallAndCountsTheShot(string throwMode)
    {
        Started("WallShots", throwMode);
        // A swipe toward larger x; in both modes the ball must leave faster than 5 with rightward
        // velocity, and the aim nub moves right of centre.
        Then("swipe 320 200 400 500");
        Ball ball = (Ball)Object.FindObjectOfType(typeof(Ball));
        Assert.True(ball.rigidbody.velocity.magnitude > 5);
        Assert.True(ball.rigidbody.velocity.x > 0);
        Assert.Equal(1, Board.shotsShot);
        Assert.Single(Board.reactionTimes);
        Assert.True(ThrowBallOnSwipe.instance.aimNub.transform.localPosition.x > 0);
        Assert.False(ThrowBallOnSwipe.instance.showBall.active);

        // While the thrown ball is in flight the held ball stays hidden and a further swipe counts
        // no shot; half a second later it shows again.
        Then(Throw);
        Assert.Equal(1, Board.shotsShot);
        Then("wait 0.5");
        Assert.True(ThrowBallOnSwipe.instance.showBall.active);
    }

    [Fact]
    public void ScoredThrowsAddPointsPopAndCountStreaksMissesBreakThem()
    {
        Started("WallShots");
        // Until stops as soon as points arrive, so the checks below see the yellow label and the
        // popup before they fade.
        string printed = Printed(() => { Program.Command(Throw); Until(() => Board.Goals > 0); });
        Assert.Equal(2, Board.Goals);
        Assert.Contains("sound: crowd-cheer", printed);
        Assert.Equal(Color.yellow, Board.GoalLabel.color);
        GameObject popup = GameObject.Find("ScoreBonus(Clone)");
        Assert.Equal("+2", popup.GetComponentInChildren<UILabel>().text);
        float y = popup.transform.position.y;
        Then("wait 0.5");
        Assert.True(popup.transform.position.y > y);
        Assert.NotEqual(Color.yellow, Board.GoalLabel.color);

        // Two more 2-point makes bring goals to 6 and the chain to 2, which is saved as bestChain;
        // by then the popup has been destroyed.
        Then("wait 1", Throw, "wait 1.5", Throw, "wait 1.5");
        // Uses == null, Unity's test for a destroyed object, because the C# reference itself is
        // still set.
        Assert.True(popup == null);
        Assert.Equal(6, Board.Goals);
        Assert.Equal(2, Board.currentChain);
        Assert.Equal(2, PlayerPrefs.GetInt("bestChain"));

        // Beside the bucket: the ball hits the wall and lands on the floor, and is gone 8 s later.
        Then("found 4 1.5 -12", Throw, "wait 9");
        // The miss resets the current chain while the session best stays 2; 4 shots are 3 made
        // plus 1 missed.
        Assert.Equal(0, Board.currentChain);
        Assert.Equal(2, Board.bestChainThisSession);
        Assert.Equal(3, Board.shotsMade);
        Assert.Equal(4, Board.shotsShot);
        Assert.Equal(1, Board.shotsMissed);

        // Adding zero points prints nothing: no cheer and no label or popup output.
        Assert.Empty(Printed(() => ScoreBoard.AddPoint(0)));
    }

    [Fact]
    public void WallShotsMakesDropTheLeverThenTheTimedFinale()
    {
        Started("WallShots");
        Animation lever = GameObject.Find("ZentemexSuns_TroughContraption").animation;
        // Makes 1 to 19 show make/20, the 20th switches the label to the finale clock 0:25, and
        // every fifth make plays the lever drop sound and animation.
        for (int make = 1; make <= 20; make++)
        {
            string printed = Then(Throw, "wait 1.5");
            Assert.Contains(make < 20 ? "RemainingDataLabel: " + make + "/20" : "RemainingDataLabel: 0:25", printed);
            Assert.Equal(make % 5 == 0, printed.Contains("sound: lever-drop"));
            Assert.Equal(make % 5 == 0, lever.isPlaying);
        }
        Assert.True(Game.timerPlaying);
        Assert.True(Game.Car.animation.isPlaying);

        // The sun hoop scores once the finale starts, then slides.
        GameObject sensor = GameObject.Find("SunHoopSensor");
        Object.Instantiate(ThrowBallOnSwipe.instance.ball, sensor.transform.position + Vector3.up * 2, Quaternion.identity);
        Then("wait 1", "wait 2");
        // 45 is the 40 from twenty 2-point makes plus 5 for the sun hoop; three waited seconds
        // take the clock from 0:25 to 0:22.
        Assert.Equal(45, Board.Goals);
        Assert.Equal("0:22", Board.RemainingDataLabel.text);
        Assert.True(GameObject.Find("SunHoop").GetComponent<HoopSlide>().enabled);
        Assert.NotEqual(0, GameObject.Find("SunHoop").transform.position.x);
    }

    [Fact]
    public void CarShotsFifthMakeDrivesTheCarAndStartsTheTimer()
    {
        Started("CarShots");
        for (int make = 1; make <= 5; make++) Then(Throw, "wait 1.5");
        CarController car = Game.carController;
        Assert.Equal(5, Board.shotsMade);
        Assert.True(car.canDrive);
        Assert.True(Game.timerPlaying);
        Assert.Equal(14, Board.Goals);
        // Driving begins a frame after canDrive is set, hence the short wait; the clip name is
        // built from the car's current node.
        Then("wait 0.1");
        Assert.True(car.isDriving);
        Assert.True(car.animation.isPlaying);
        Assert.Equal("Car-BC-" + car.currentNode, car.animation.clip.name);

        // When the timer runs out the end menu opens and the car may no longer drive.
        Then("wait 25");
        Assert.True(Game.EndGameMenu.active);
        Assert.False(car.canDrive);
    }

    [Fact]
    public void ArcTurnsSteeperWhenTheHoopIsOutOfReachAtLowPower()
    {
        // A 20-pixel swipe from z -10 is low power, yet the shot must still go in because the arc
        // is steepened to reach the hoop.
        Play("CarShots", "Arc", "press PlayAgainButtonClicked", "later", "press StartGame", "found 0 1.5 -10", "swipe 320 200 320 220", "wait 1.5");
        Assert.Equal(1, Board.shotsMade);
    }

    [Fact]
    public void RoundEndOpensTheCarInspectionUntilEndGame()
    {
        Started("WallShots");
        // Twenty makes and 40 points are set directly, skipping throws, so the end after 26 s
        // shows a final wall score of 40.
        for (int make = 0; make < 20; make++) ScoreBoard.MadeShot();
        ScoreBoard.AddPoint(40);
        Then("wait 26");
        Assert.True(Game.EndGameButton.active);
        Assert.False(Game.EndGameMenu.active);
        Assert.Equal("40", GameObject.Find("FinalWallScore").GetComponent<UILabel>().text);
        Transform spinner = Game.CarRotationParent.transform;
        Assert.Same(spinner, Game.Car.transform.parent);

        Quaternion before = spinner.rotation;
        // Dragging turns the car's parent and a pinch of 50 scales it to 1.05.
        Then("drag 40", "pinch 50");
        Assert.NotEqual(before, spinner.rotation);
        Assert.Equal(1.05f, spinner.localScale.x, 3);

        // EndGame closes the inspection: the car is unparented and the wall destroyed.
        Then("press EndGame");
        Assert.True(Game.EndGameMenu.active);
        Assert.Null(Game.Car.transform.parent);
        Assert.True(Game.mWall == null);
    }

    [Fact]
    public void SummaryShowsTheRoundAndSendsItToThePlatform()
    {
        Started("CarShots");
        // Set directly: 3 of 4 gives the 75% accuracy and the one-missed stat, and 12345 prints
        // with a thousands separator.
        Board.shotsMade = 3;
        Board.shotsShot = 4;
        Board.bestChainThisSession = 2;
        Board.Goals = 12345;
        string printed = Then("press EndGame");
        foreach (string shown in new[] { "ShotsMade: 3", "ShotsAttempted: 4", "Accuracy: 75%", "BiggestChain: 2", "FinalScore: 12,345",
            "community stat: shots-missed = 1", "community high score: 12345", "community sync", "community view: Results" })
            Assert.Contains(shown, printed);
    }

    [Fact]
    public void MenusReturnHomeShowTheCommunityAndResetSendingNothingForNoScore()
    {
        Started("WallShots");
        string printed = Then("press ReturnButtonClicked");
        Assert.True(Game.MainMenu.active);
        Assert.False(Game.InGameMenu.active);
        Assert.False(Game.gamePlaying);
        Assert.Contains("Home Screen", printed);
        Assert.Contains("community screen", Then("press ShowLeaderboardFull"));

        Vector3 carScale = Game.Car.transform.localScale;
        printed = Then("press PlayAgainButtonClicked", "press StartGame")
            + Printed(() => { for (int make = 0; make < 5; make++) ScoreBoard.MadeShot(); })
            + Then("press ResetGame");
        // Reset restores the car's scale and shows the main menu with FinalScore 0, and no
        // community stat is sent for a zero score.
        Assert.Equal(2, printed.Split('\n').Count(line => line == "sound: lever-drop"));
        Assert.Equal(carScale, Game.Car.transform.localScale);
        Assert.True(Game.MainMenu.active);
        Assert.False(Game.EndGameMenu.active);
        Assert.Contains("FinalScore: 0", printed);
        Assert.DoesNotContain("community stat", printed);
    }

    [Fact]
    public void TapsReachTheButtonsUnderTheUICamera()
    {
        Started("WallShots");
        // Taps at y 900 hit four buttons along the bottom, through the UI camera, each printing
        // its own action.
        Assert.Contains("community like: this app", Then("tap 100 900"));
        Assert.Contains("community like: https://example.com/court", Then("tap 250 900"));
        Assert.Contains("web view: Rules https://example.com/rules", Then("tap 400 900"));
        Assert.Contains("open url: https://example.com/shop", Then("tap 550 900"));

        // With an empty url the like button only plays its click sound.
        GameObject.Find("LikeUrlButton").GetComponent<LikeUrlOnClick>().urlToLike = string.Empty;
        string printed = Then("tap 250 900");
        Assert.DoesNotContain("community like", printed);
        Assert.Contains("sound: click", printed);
    }

    [Theory]
    [InlineData(640, 1136, "Tall_9x16")]
    [InlineData(640, 960, "Tall_2x3")]
    [InlineData(768, 1024, "Tall_3x4")]
    [InlineData(1024, 768, "Wide_4x3")]
    [InlineData(960, 640, "Wide_3x2")]
    [InlineData(1136, 640, "Wide_16x9")]
    public void HudPickerShowsTheLayoutForTheAspectRatio(int width, int height, string layout)
    {
        Started("WallShots");
        HudPicker picker = (HudPicker)Object.FindObjectOfType(typeof(HudPicker));
        GameObject[] layouts = { picker.Wide_3x2, picker.Tall_2x3, picker.Wide_4x3, picker.Tall_3x4, picker.Wide_16x9, picker.Tall_9x16 };
        // Every layout is hidden first, so only the picker's choice can be active afterwards.
        foreach (GameObject each in layouts) each.SetActiveRecursively(false);
        Screen.width = width;
        Screen.height = height;
        picker.enabled = false;
        // Turning the picker off and on makes it choose again for the new screen size.
        picker.enabled = true;
        Then("wait 0.1");

        // 640x1136 is taller than wide and picks Tall_9x16; tall layouts get UIRoot height 960 and
        // a top-pivot score label, wide ones 640 and a left pivot.
        Assert.Equal(new[] { layout }, layouts.Where(l => l.active).Select(l => l.name));
        bool tall = layout.StartsWith("Tall");
        Assert.Equal(tall ? 960 : 640, ((UIRoot)Object.FindObjectOfType(typeof(UIRoot))).manualHeight);
        UILabel score = GameObject.Find(layout + "Score").GetComponent<UILabel>();
        Assert.Equal(tall ? UIWidget.Pivot.Top : UIWidget.Pivot.Left, score.pivot);
        Board.GoalLabel.text = "7";
        Then("wait 0.1");
        // The layout's own score label copies the text of the board's GoalLabel within the waited
        // frames.
        Assert.Equal("7", score.text);
    }
}
