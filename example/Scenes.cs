// The host's part: the two levels as the Unity scenes would hold them, built in code. Level 0 is the
// loading scene, level 1 the game, with every object, component, clip, label and name that src/ reads
// or finds. Nothing here is drawn: positions and boxes only serve the stand-in's physics and rays.
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the two level builders that Program registers in Engine.levels; Engine.Build runs each
/// one, so components get Awake and OnEnable only after the whole level exists.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Level 0 is one LoadingScreen object, and its three ball fields point at its own children.
    /// </summary>
    public static void Loading()
    {
        LoadingScreen screen = Make("LoadingScreen").AddComponent<LoadingScreen>();
        screen.ball1 = Make("Ball1", screen.gameObject);
        screen.ball2 = Make("Ball2", screen.gameObject);
        screen.ball3 = Make("Ball3", screen.gameObject);
    }

    /// <summary>
    /// Builds the whole court in one pass; gameMode and throwMode reach only the thrower, which is
    /// set near the end.
    /// </summary>
    public static void Game(ThrowBallOnSwipe.GameMode gameMode, ThrowBallOnSwipe.ThrowModes throwMode)
    {
        // One clip object shared by all four buttons below.
        AudioClip click = Clip("click");
        // Made first so that the thrower measures the range before MainController picks the menus.
        GameObject arCamera = Make("ARCamera");

        // The interface: its camera looks at the buttons far off the court, one world unit a pixel.
        GameObject ui = Make("UI Root");
        ui.AddComponent<UIRoot>();
        // orthographicSize is half the view height, so 480 here spans the 960-pixel screen;
        // buttons must sit near x 10000 to be in front of this camera.
        Camera uiCamera = Make("UICamera", null, 10000, 0, -10).AddComponent<Camera>();
        uiCamera.orthographic = true;
        uiCamera.orthographicSize = Screen.height / 2;
        uiCamera.gameObject.AddComponent<UICamera>();
        // Button maps (100, 900), measured from the screen's lower-left corner, to world (9780,
        // 420, 0) around the UI camera.
        Button<LikeCurrentAppOnClick>("LikeAppButton", 100, 900).audioOnClicky = click;
        LikeUrlOnClick likeUrl = Button<LikeUrlOnClick>("LikeUrlButton", 250, 900);
        likeUrl.urlToLike = "https://example.com/court";
        likeUrl.audioOnClicky = click;
        URLOnClick webView = Button<URLOnClick>("WebViewButton", 400, 900);
        webView.URLToGo = "https://example.com/rules";
        webView.URLTitle = "Rules";
        webView.audioOnClicky = click;
        URLOnClick browser = Button<URLOnClick>("BrowserButton", 550, 900);
        browser.URLToGo = "https://example.com/shop";
        // Unlike WebViewButton, this one turns showInWebViewOnDevice off and leaves URLTitle
        // unset.
        browser.showInWebViewOnDevice = false;
        browser.audioOnClicky = click;

        // All seven menus start inactive under the UI root; Program.Report prints the active ones
        // through these same fields, so a new menu must be added there too to be printed.
        MainController game = Make("Game").AddComponent<MainController>();
        game.MainMenu = Make("MainMenu", ui, active: false);
        game.InGameMenu = Make("InGameMenu", ui, active: false);
        game.TooCloseMenu = Make("TooCloseMenu", ui, active: false);
        game.EndGameMenu = Make("EndGameMenu", ui, active: false);
        game.FindTrackerHelpMenu = Make("FindTrackerHelpMenu", ui, active: false);
        game.EndGameButton = Make("EndGameButton", ui, active: false);
        game.TutorialMenu = Make("TutorialMenu", ui, active: false);
        game.buzzerStart = Clip("buzzer-start");
        game.buzzerEnd = Clip("buzzer-end");
        game.GameOverAudio = Clip("game-over");
        game.leverDropAudio = Clip("lever-drop");
        game.carDriveAudio = Clip("car-drive");
        game.carDriveAudio2 = Clip("car-drive-2");
        game.flamingHoop = Clip("flaming-hoop");
        // Made inactive and without a parent; the crowd clip sits on its own AudioSource.
        game.AmbientCrowdAudio = Make("AmbientCrowdAudio", active: false);
        game.AmbientCrowdAudio.AddComponent<AudioSource>().clip = Clip("crowd");

        // The summary component lives on EndGameMenu itself, and its seven labels are that menu's
        // children.
        EndGameHUD summary = game.EndGameMenu.AddComponent<EndGameHUD>();
        summary.shotsMadeLabel = Label("ShotsMade", game.EndGameMenu);
        summary.shotsAttemptedLabel = Label("ShotsAttempted", game.EndGameMenu);
        summary.accuracyLabel = Label("Accuracy", game.EndGameMenu);
        summary.biggestChainLabel = Label("BiggestChain", game.EndGameMenu);
        summary.biggestChainEverLabel = Label("BiggestChainEver", game.EndGameMenu);
        summary.reactionTimeLabel = Label("ReactionTime", game.EndGameMenu);
        summary.finalScoreLabel = Label("FinalScore", game.EndGameMenu);

        // Its GoalLabel is also passed to every PointSensor as FlashText and to each layout's
        // score copy, so all of them share one label.
        ScoreBoard board = Make("ScoreBoard", ui).AddComponent<ScoreBoard>();
        board.GoalLabel = Label("GoalLabel", board.gameObject);
        board.TimerLabel = Label("TimerLabel", board.gameObject);
        board.ShotsMadeLabel = Label("ShotsMadeLabel", board.gameObject);
        board.RemainingTypeLabel = Label("RemainingTypeLabel", board.gameObject);
        board.RemainingDataLabel = Label("RemainingDataLabel", board.gameObject);
        board.CrowdCheer = Clip("crowd-cheer");
        // Built as a template: the rise behaviour and the Bonus label are attached before
        // MakePrefab, because that call marks only the children present at the time.
        board.ScoreBonusObject = Make("ScoreBonus");
        BlinkRiseText rise = board.ScoreBonusObject.AddComponent<BlinkRiseText>();
        rise.liftAmount = 40;
        rise.lifeTime = 1;
        Label("Bonus", board.ScoreBonusObject);
        Engine.MakePrefab(board.ScoreBonusObject);

        HudPicker picker = Make("HudPicker", ui).AddComponent<HudPicker>();
        // The array order must match the six assignments by index below; each layout gets
        // board.GoalLabel as the text it copies.
        GameObject[] layouts = new[] { "Wide_3x2", "Tall_2x3", "Wide_4x3", "Tall_3x4", "Wide_16x9", "Tall_9x16" }
            .Select(name => Layout(name, picker.gameObject, board.GoalLabel)).ToArray();
        picker.Wide_3x2 = layouts[0];
        picker.Tall_2x3 = layouts[1];
        picker.Wide_4x3 = layouts[2];
        picker.Tall_3x4 = layouts[3];
        picker.Wide_16x9 = layouts[4];
        picker.Tall_9x16 = layouts[5];

        // The court: the marker at the origin, the board beyond it along +z.
        GameObject marker = Make("ImageTarget");
        marker.AddComponent<DefaultTrackableEventHandler>();
        marker.AddComponent<MeshRenderer>();
        marker.AddComponent<ToggleOverlay>();
        // A solid 60 by 1 by 60 box centred at y -0.5, so its top face lies at y 0 and it spans
        // -30 to 30 on x and z.
        Box(Make("Floor", null, 0, -0.5f, 0), 60, 1, 60, false);

        GameObject ball = Make("Ball");
        // The tag is set on the template so that Instantiate's copies carry it, since Engine's
        // Copy takes the tag along.
        ball.tag = "Ball";
        ball.AddComponent<Rigidbody>();
        Box(ball, 0.24f, 0.24f, 0.24f, false);
        Ball bounce = ball.AddComponent<Ball>();
        bounce.bounce1 = Clip("bounce-1");
        bounce.bounce2 = Clip("bounce-2");
        ball.AddComponent<ShrinkAndDie>();
        // From here on the ball stays out of the scene; the thrower's ball field gets this
        // template to copy.
        Engine.MakePrefab(ball);

        // WallShots: the wall, with its bucket in front, is copied in each round.
        GameObject wall = Make("Wall");
        // The face is a child also named Wall, set 1.25 ahead of its parent.
        GameObject wallFace = Make("Wall", wall, 0, 0, 1.25f);
        // Box returns the collider so its center can be raised by 4, which makes the 8-high face
        // stand from y 0 to 8.
        Box(wallFace, 12, 8, 0.5f, false).center = new Vector3(0, 4, 0);
        Make("WallJunk", wallFace);
        Label("FinalWallScore", wallFace);
        Make("OIl_Fire", wall);
        // The bucket is a 4 by 2 by 1 trigger worth 2 points, 3.6 up and 0.5 in front of the wall
        // root.
        Sensor(Make("Bucket", wall, 0, 3.6f, -0.5f), 2, true, board.GoalLabel, 4, 2, 1);
        // Marked only after every child is attached, so the whole wall, fire and bucket included,
        // stays out of the scene until copied.
        Engine.MakePrefab(wall);
        game.Wall = wall;

        Make("FancyPivot", null, 0, 0, 4);
        // Each Drop stage is a 1-long clip; all of them land on one Animation component, because
        // Anim reuses an existing one.
        GameObject lever = Make("ZentemexSuns_TroughContraption", null, 5, 0, 1);
        foreach (string stage in new[] { "Drop_Reset", "Drop_Stage1", "Drop_Stage2", "Drop_Stage3", "Drop_Stage4" }) Anim(lever, stage, 1);
        GameObject sunHoop = Make("SunHoop", Make("SunHoopMount", null, 0, 0, -2));
        Anim(sunHoop, "SunHoop_Rise", 1);
        // With HoopSlide disabled it can get Awake but no OnEnable, Start or Update until
        // something enables it.
        sunHoop.AddComponent<HoopSlide>().enabled = false;
        // Worth 5 points and not a bucket; its box is 1 by 1 by 4.
        Sensor(Make("SunHoopSensor", sunHoop), 5, false, board.GoalLabel, 1, 1, 4);
        game.Car = Make("Car", null, 0, 0, 4);
        game.Car.AddComponent<FollowPosition>();
        Anim(game.Car, "Car_Drive", 3);
        game.CarRotationParent = Make("CarRotationParent", null, 0, 1, 4);

        // CarShots: the car that drives between its nodes with the hoop on its back; parked aside
        // until MainController.Start brings it to the court.
        CarController car = Make("CarShotsCar", null, 50, 0, 0).AddComponent<CarController>();
        // Each row starts at one node and lists where the car can drive from it; the first row
        // yields Car-TC-BC and Car-TC-LC, which makes ten clips over the four rows.
        string[][] drives = { new[] { "TC", "BC", "LC" }, new[] { "LC", "TC", "RC", "BC" }, new[] { "RC", "TC", "BC" }, new[] { "BC", "LC", "TC", "RC" } };
        foreach (string[] from in drives)
            foreach (string to in from.Skip(1)) Anim(car.gameObject, "Car-" + from[0] + "-" + to, 2);
        car.net = Make("Net", car.gameObject, 0, 2.2f, 0).AddComponent<ClothRenderer>();
        GameObject hoop = Make("Hoop", car.gameObject, 0, 2.5f, 0);
        // The hoop is a 2-point bucket trigger 2.5 up; the separate GoalTrigger sits 0.7 below it
        // and carries the swish.
        Sensor(hoop, 2, true, board.GoalLabel, 1.2f, 0.5f, 1.2f);
        GameObject goal = Make("GoalTrigger", car.gameObject, 0, 1.8f, 0);
        Box(goal, 1.2f, 0.4f, 1.2f, true);
        goal.AddComponent<GoalTrigger>().ballScoreAudio = Clip("swish");
        game.carController = car;

        // The AR camera, moved by the tracker, holds the thrower and the ball in hand.
        arCamera.tag = "MainCamera";
        arCamera.AddComponent<Camera>();
        ThrowBallOnSwipe thrower = arCamera.AddComponent<ThrowBallOnSwipe>();
        thrower.mGameMode = gameMode;
        thrower.mThrowMode = throwMode;
        thrower.ball = ball;
        // The ball in hand rides 0.3 below and 0.8 in front of the camera.
        thrower.showBall = Make("ShowBall", arCamera, 0, -0.3f, 0.8f);
        thrower.aimNub = Make("AimNub", game.InGameMenu, 0, 0, 0);
        thrower.PowerPointer = Make("PowerPointer", game.InGameMenu, 0, 200, 0);
        thrower.PlayerRangeText = Label("PlayerRangeText", game.InGameMenu);
        thrower.distanceLabel = Label("DistanceLabel", game.TooCloseMenu);
        // The target is the car's hoop in both game modes.
        thrower.target = hoop.transform;
        game.throwBallController = thrower;
    }

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are relative to the parent, or world
    /// coordinates when there is none.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        g.active = active;
        return g;
    }

    /// <summary>
    /// Returns the collider so a caller can also set its center; trigger separates sensor boxes
    /// from solid ones.
    /// </summary>
    static Collider Box(GameObject g, float x, float y, float z, bool trigger)
    {
        Collider box = g.AddComponent<Collider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Each sensor is a trigger box with a PointSensor, and every call makes its own AudioClip
    /// named net.
    /// </summary>
    static void Sensor(GameObject g, int points, bool isBucket, UILabel flashText, float x, float y, float z)
    {
        Box(g, x, y, z, true);
        PointSensor sensor = g.AddComponent<PointSensor>();
        sensor.points = points;
        sensor.isBucket = isBucket;
        sensor.FlashText = flashText;
        sensor.entrySound = Clip("net");
    }

    /// <summary>
    /// Converts a screen point from the lower-left corner into the UI camera's world space: x
    /// becomes 10000 + x − width/2 and y becomes y − height/2. The 120 by 80 box is solid so the
    /// camera's rays hit it.
    /// </summary>
    static T Button<T>(string name, float x, float y) where T : MonoBehaviour, new()
    {
        GameObject button = Make(name, null, 10000 + x - Screen.width / 2, y - Screen.height / 2, 0);
        Box(button, 120, 80, 1, false);
        return button.AddComponent<T>();
    }

    /// <summary>
    /// A name starting with Tall picks height 960 and a Top pivot, and any other name picks 640 and
    /// Left, so Wide_16x9 gets 640 and Left. The layout and its score child both start inactive.
    /// </summary>
    static GameObject Layout(string name, GameObject picker, UILabel score)
    {
        bool tall = name.StartsWith("Tall");
        GameObject layout = Make(name, picker, active: false);
        layout.AddComponent<SetHeightOnActive>().mHeight = tall ? 960 : 640;
        Setlabeloreintation orientation = layout.AddComponent<Setlabeloreintation>();
        orientation.exec = true;
        orientation.setPivot = tall ? UIWidget.Pivot.Top : UIWidget.Pivot.Left;
        CopyTextHere copy = Make(name + "Score", layout, active: false).AddComponent<CopyTextHere>();
        copy.mLabel = copy.gameObject.AddComponent<UILabel>();
        copy.hisLabel = score;
        return layout;
    }

    /// <summary>
    /// UILabel text starts empty, and Program.Report prints a label only once its text is not
    /// empty, then again on each change.
    /// </summary>
    static UILabel Label(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<UILabel>();
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// Reuses the object's Animation if it has one, so several clips share it; each clip is added
    /// under its own name.
    /// </summary>
    static void Anim(GameObject g, string name, float length)
    {
        Animation animation = g.animation ?? g.AddComponent<Animation>();
        animation.AddClip(new AnimationClip { name = name, length = length }, name);
    }
}
