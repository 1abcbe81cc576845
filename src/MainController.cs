/*
 * Runs the round flow of a tracker-based ball-throwing game: the menus, the tracking state, the
 * countdown and the stages driven by scoring. A round starts when SetupGame passes
 * GameCommunity.ShouldSetupGame, or directly when the login-defer message arrives.
 * SetupGameSession then resets ScoreBoard, subscribes mode-specific handlers to its static shot
 * events, and either shows the tutorial or calls StartGame. Update advances timeElapsed only while
 * gamePlaying, timerPlaying and isTracking all hold, and calls TimerEnded once it passes playTime.
 * FoundTracker and LostTracker keep allTrackers up to date; losing the last tracker mid-round
 * pauses audio and sets Time.timeScale to 0 until a tracker is found again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.ootii.Messages;

public class MainController : MonoBehaviour {
    /// <summary>
    /// Trackers currently found. Add does not check for duplicates and Remove drops one entry, so a
    /// tracker reported found twice must be lost twice before the list is empty and isTracking
    /// turns false.
    /// </summary>
    public List<DefaultTrackableEventHandler> allTrackers = new List<DefaultTrackableEventHandler>();

    public static MainController instance;
    public ThrowBallOnSwipe throwBallController;
    public CarController carController;

    private float startTime;
    /// <summary>
    /// Round length in seconds; ScoreBoard shows the remainder as Mathf.CeilToInt(playTime -
    /// timeElapsed).
    /// </summary>
    public float playTime = 25;

    public float timeElapsed;
    /// <summary>
    /// The countdown needs gamePlaying, timerPlaying and isTracking all true; timerPlaying is set
    /// only by StartTimer or StartCarDriving, so the countdown begins at a scoring milestone rather
    /// than at StartGame.
    /// </summary>
    public bool gamePlaying;
    public bool timerPlaying;
    public bool carPlaying;
    public bool isTracking;

    /// <summary>
    /// Stored in PlayerPrefs under "skipTutorial" as 1 or 0; when true, SetupGameSession calls
    /// StartGame instead of showing the tutorial.
    /// </summary>
    public bool skipTutorial = false;

    public GameObject MainMenu;
    public GameObject InGameMenu;
	public GameObject TooCloseMenu;
    public GameObject EndGameMenu;
    public GameObject FindTrackerHelpMenu;
	public GameObject EndGameButton;

    public GameObject TutorialMenu;

    public GameObject leverContraption;

    public AudioClip buzzerStart;
    public AudioClip buzzerEnd;
    public AudioClip GameOverAudio;
    public AudioClip leverDropAudio;
    public AudioClip carDriveAudio;
    public AudioClip carDriveAudio2;
    public AudioClip flamingHoop;
    public GameObject AmbientCrowdAudio;

    public GameObject Car;
    public GameObject CarRotationParent;
    /// <summary>
    /// Saved just before the car is reparented under CarRotationParent, so EndGame can restore it
    /// after pinches have rescaled the parent.
    /// </summary>
    private Vector3 CachedCarScale;

    public GameObject Wall;
    /// <summary>
    /// Wall clone for the current WallShots round; it is destroyed and replaced in each setup and
    /// destroyed again in EndGame.
    /// </summary>
    public GameObject mWall;

    List<AudioSource> pausedSources;

    #region Delegates

    /// <summary>
    /// Paired with OnDisable so the listener exists only while enabled; the login-defer message
    /// starts a session without the ShouldSetupGame check that SetupGame makes.
    /// </summary>
    void OnEnable()
    {
        Messenger.AddListener(GameCommunityPlatformMessages.gameCommunityLoginDefer, OnGameCommunityLoginDefer);
    }


    void OnDisable()
    {
        Messenger.RemoveListener(GameCommunityPlatformMessages.gameCommunityLoginDefer, OnGameCommunityLoginDefer);
    }

    void OnGameCommunityLoginDefer()
    {
        SetupGameSession();
    }

    /// <summary>
    /// Clearing all three flags makes UpdateMenus hide the in-game, help and too-close menus from
    /// the next frame on.
    /// </summary>
    void ReturnButtonClicked()
    {
        gamePlaying = false;
        timerPlaying = false;
        carPlaying = false;
		MainMenu.active = true;
		InGameMenu.SetActiveRecursively(false);
		EndGameMenu.SetActiveRecursively(false);
        // track main menu loaded here
		GameCommunity.TrackGameView("Home Screen", "home");
		GameCommunity.TrackGameEvent("home", "action", 1);

    }

	/// <summary>
	/// If ShouldSetupGame returns false no session starts, and while gamePlaying is false
	/// UpdateMenus hides InGameMenu again on the next frame.
	/// </summary>
	void PlayAgainButtonClicked () {
        // Main Menu removed, tutorial added, tutorial removed when skipped
		MainMenu.SetActiveRecursively(false);
		InGameMenu.active = true;
		EndGameMenu.SetActiveRecursively(false);
        SetupGame();
	}

    void ShowLeaderboardFull()
    {
        GameCommunity.ShowGameCommunity();
    }

    void ShowGameUI()
    {
        MainMenu.SetActiveRecursively(false);
        InGameMenu.active = true;
        EndGameMenu.SetActiveRecursively(false);
    }

    void HideGameUI()
    {
        if (InGameMenu != null)
        {
            InGameMenu.SetActiveRecursively(false);
        }
    }

    void ShowHelpUI()
	{
		FindTrackerHelpMenu.SetActiveRecursively(true);
        // track help menu loaded here
		GameCommunity.TrackGameView ("Help Screen", "help-screen");
		GameCommunity.TrackGameEvent("help-screen", "action", 1);
    }

    void HideHelpUI()
    {
        FindTrackerHelpMenu.SetActiveRecursively(false);
    }

    /// <summary>
    /// The view and event are tracked even when TooCloseMenu is null; UpdateMenus calls this only
    /// on the change to too close, so they are sent once per change.
    /// </summary>
    void ShowTooCloseUI()
    {
        if (TooCloseMenu != null)
        {
            TooCloseMenu.SetActiveRecursively(true);
        }
            // track too close menu loaded here
            GameCommunity.TrackGameView ("Too Close", "too-close");
            GameCommunity.TrackGameEvent("too-close", "action", 1);
    
    }

    void HideTooCloseUI()
    {
        if (TooCloseMenu != null)
        {
            TooCloseMenu.SetActiveRecursively(false);
        }
    }

    void ShowTutorialUI()
    {
        TutorialMenu.active = true;
        gamePlaying= false;
    }

    #endregion Delegates
    void Awake()
    {
        instance = this;

        FingerGestures.OnFingerDown += TestClick;

        // A missing key reads as 0, so the tutorial is shown until ShowTutorialAgain stores true.
        skipTutorial = PlayerPrefs.GetInt("skipTutorial") == 1;
    }

	/// <summary>
	/// Casts first through the UI camera and only if that ray hits nothing through the main camera,
	/// so a UI collider under the finger wins over scene objects behind it; DontRequireReceiver
	/// lets hit objects without an OnClicky method ignore the message.
	/// </summary>
	void TestClick(int fingerIndex, Vector2 pos) {
		RaycastHit hit;
		if (Physics.Raycast(UICamera.mainCamera.ScreenPointToRay(pos), out hit)) {
			hit.collider.SendMessage("OnClicky", SendMessageOptions.DontRequireReceiver);
		} else {
			if (Physics.Raycast(Camera.mainCamera.ScreenPointToRay(pos), out hit)) {
				hit.collider.SendMessage("OnClicky", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	// Use this for initialization
	void Start () {
		// Throwing stays off until SetupGameSession enables it.
		throwBallController.enabled = false;
		if (ThrowBallOnSwipe.instance.mGameMode == ThrowBallOnSwipe.GameMode.CarShots) {
			// Vector3.forward * -6 places the car at (0, 0, -6), the same start pose
			// SetupGameSession restores for CarShots.
			carController.transform.position = Vector3.forward * -6;
			carController.transform.rotation = Quaternion.identity;
		}
        MainMenu.active = true;
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
	}

	// Update is called once per frame
    void Update()
    {
        // Example: with playTime 25, the first frame on which timeElapsed exceeds 25 calls
        // TimerEnded, which clears gamePlaying and timerPlaying so it runs only once. While
        // Time.timeScale is 0, deltaTime is 0 and the clock holds.
        if (gamePlaying && timerPlaying && isTracking)
        {
            timeElapsed += Time.deltaTime;

            if (timeElapsed > playTime)
            {
                TimerEnded();
            }
        }

        UpdateMenus();

        // Repeats LostTracker's camera move on every frame with no tracker: 10 units below the
        // origin, rotated 90 degrees about x so it points straight down.
        if (allTrackers.Count == 0)
        {
            isTracking = false;
            Camera.main.transform.position = Vector3.up * -10;
            Camera.main.transform.rotation = Quaternion.Euler(90, 0, 0);
        }
    }

    /// <summary>
    /// Priority order: not playing hides every menu; playing without tracking shows only help; too
    /// close shows only the too-close menu; otherwise only the in-game menu shows. Each show or
    /// hide is guarded by the current state, so the tracking calls in ShowHelpUI and ShowTooCloseUI
    /// fire once per change rather than every frame.
    /// </summary>
    void UpdateMenus()
    {
        if (!gamePlaying)
        {
            if (TooCloseMenu.active)
            {
                HideTooCloseUI();
            }
            if (InGameMenu.active)
            {
                HideGameUI();
            }
            if (FindTrackerHelpMenu.active)
            {
                HideHelpUI();
            }

            return;
        }
        if (gamePlaying && !isTracking)
        {
            if (InGameMenu.active)
            {
                HideGameUI();
            }
            if (!FindTrackerHelpMenu.active)
            {
                ShowHelpUI();
            }
            if (TooCloseMenu.active)
            {
                HideTooCloseUI();
            }
            
            return;
        }
        if (gamePlaying && ThrowBallOnSwipe.instance.mThrowRange == ThrowBallOnSwipe.ThrowRange.TooClose)
        {
            if (!TooCloseMenu.active)
            {
                ShowTooCloseUI();
            }
            if (FindTrackerHelpMenu.active)
            {
                HideHelpUI();
            }
            if (InGameMenu.active)
            {
                HideGameUI();
            }
            return;
        }
        if (gamePlaying && isTracking)
        {
            if (!InGameMenu.active)
            {
                ShowGameUI();
            }
            if (FindTrackerHelpMenu.active)
            {
                HideHelpUI();
            }
            if (TooCloseMenu.active)
            {
                TooCloseMenu.SetActiveRecursively(false);
            }
            return;
        }
    }

    /// <summary>
    /// The argument is stored as skipTutorial directly, so true means skip; PlayerPrefs.Save writes
    /// it at once.
    /// </summary>
    void ShowTutorialAgain(bool b)
    {
        skipTutorial = b;
        PlayerPrefs.SetInt("skipTutorial", b ? 1 : 0);
        PlayerPrefs.Save();
    }
    #region Setup Game Session
    void SetupGame()
    {
        bool shouldStartGame = GameCommunity.ShouldSetupGame();
        Debug.Log(">>>>>>> shouldStartGame" + shouldStartGame.ToString());
        if (shouldStartGame)
        {
            // if true all common game chekcs have passed
            SetupGameSession();
        }
    }
    /// <summary>
    /// ScoreBoard events are static, so these subscriptions outlive the round; each handler removes
    /// itself when it fires, and those of a session left unfinished are removed here first.
    /// </summary>
    void SetupGameSession()
    {
        // add breadcrumbs for metrics
        GameCommunity.TrackGameView("Loading New Level", "loading-level");
        GameCommunity.TrackGameEvent("loading-level", "level", 1);

        // resetShots leaves Goals untouched and only sets the label to "0", so the count is zeroed
        // here.
        ScoreBoard.instance.Goals = 0;
        throwBallController.enabled = true;
        ScoreBoard.ResetShots();
        // Removing a handler that is not subscribed does nothing, so this is harmless on the first
        // session; without it a repeated setup would subscribe the same handler twice and run it
        // twice per event.
        ScoreBoard.OnFiveShotsMade -= StartCarDriving;
        ScoreBoard.OnFiveShotsMade -= ToggleStage1;
        ScoreBoard.OnFiveShotsMade -= ToggleStage2;
        ScoreBoard.OnFiveShotsMade -= ToggleStage3;
        ScoreBoard.OnFiveShotsMade -= ToggleStage4;
        ScoreBoard.OnTwentyShotsMade -= StartTimer;

		AmbientCrowdAudio.active = true;
		AmbientCrowdAudio.GetComponent<AudioSource>().Play();

        switch (throwBallController.mGameMode)
        {
        case ThrowBallOnSwipe.GameMode.CarShots:
            carController.transform.position = Vector3.forward * -6;
            carController.transform.rotation = Quaternion.identity;
            // canDrive stays false until StartCarDriving runs on the fifth made shot, which also
            // starts the timer.
            carController.canDrive = false;

            ScoreBoard.OnFiveShotsMade += StartCarDriving;
            break;
        case ThrowBallOnSwipe.GameMode.WallShots:
            if (mWall != null)
            {
                Destroy(mWall);
            }
            mWall = Instantiate(Wall) as GameObject;

            // The car follows "FancyPivot" again, and its clip is stopped and rewound to time 0 so
            // that StartTimer's Play starts it from the beginning.
            Car.GetComponent<FollowPosition>().enabled = true;
            Car.GetComponent<FollowPosition>().target = GameObject.Find("FancyPivot").transform;
            Car.animation.Stop();
            Car.animation[Car.animation.clip.name].time = 0;

            GameObject.Find("OIl_Fire").SetActiveRecursively(false);

            // Deactivating the whole hierarchy and then reactivating only the root hides its
            // children while the root stays active; AnimateCarStuff reactivates them all when the
            // round ends.
            GameObject wall = GameObject.Find("Wall");
            wall.SetActiveRecursively(false);
            wall.active = true;

            leverContraption = GameObject.Find("ZentemexSuns_TroughContraption");

            // Stage chain in this mode: made shots 5, 10, 15 and 20 run ToggleStage1 to 4. On the
            // 20th, madeShot raises OnFiveShotsMade before OnTwentyShotsMade, so ToggleStage4 runs
            // before StartTimer.
            ScoreBoard.OnFiveShotsMade += ToggleStage1;
            ScoreBoard.OnTwentyShotsMade += StartTimer;

            leverContraption.animation.Play("Drop_Reset");

            GameObject sunHoop = GameObject.Find("SunHoop");
            // The hoop is enlarged and its scoring collider turned off, so it awards no points
            // until SunHoopStuff enables the collider after StartTimer.
            sunHoop.transform.localScale = new Vector3(2f, 2f, 0.1f);
            sunHoop.transform.localPosition = new Vector3(0f, 4f, 0.5f);
            sunHoop.GetComponentInChildren<PointSensor>().collider.enabled = false;
            break;
        default:
            break;
        }

        // Every round flag starts false; StartGame sets gamePlaying and the scoring events later
        // set timerPlaying.
        timerPlaying = carPlaying = gamePlaying = false;
        timeElapsed = 0;

        if (skipTutorial)
        {
            StartGame();
        }
        else
        {
            MainMenu.SetActiveRecursively(false);
            ShowTutorialUI();
        }
    }
    #endregion
    /// <summary>
    /// The start buzzer plays only on the change from not playing, so a repeated call does not
    /// replay it.
    /// </summary>
    void StartGame()
    {
        if (TutorialMenu.active)
        {
            TutorialMenu.SetActiveRecursively(false);
        }
        if (!gamePlaying)
        {
            NGUITools.PlaySound(buzzerStart);
        }
        gamePlaying = true;
        ShowGameUI();
    }

    #region Lever Lifting Control
    /// <summary>
    /// Each stage adds the next stage and removes itself, so one stage runs per five-shot event; an
    /// invocation already in progress uses the delegate list from before the change, so
    /// ToggleStage2 does not also run on this same event.
    /// </summary>
    void ToggleStage1()
    {
        NGUITools.PlaySound(leverDropAudio, 1);
        NGUITools.PlaySound(leverDropAudio, 1);
        ScoreBoard.OnFiveShotsMade += ToggleStage2;
        ScoreBoard.OnFiveShotsMade -= ToggleStage1;

        leverContraption.animation.Play("Drop_Stage1");
    }

    void ToggleStage2()
    {
        NGUITools.PlaySound(leverDropAudio);
        NGUITools.PlaySound(leverDropAudio, 1);
        ScoreBoard.OnFiveShotsMade += ToggleStage3;
        ScoreBoard.OnFiveShotsMade -= ToggleStage2;

        leverContraption.animation.Play("Drop_Stage2");
    }

    void ToggleStage3()
    {
        NGUITools.PlaySound(leverDropAudio);
        NGUITools.PlaySound(leverDropAudio, 1);
        ScoreBoard.OnFiveShotsMade += ToggleStage4;
        ScoreBoard.OnFiveShotsMade -= ToggleStage3;

        leverContraption.animation.Play("Drop_Stage3");
    }

    void ToggleStage4()
    {
        NGUITools.PlaySound(leverDropAudio);
        NGUITools.PlaySound(leverDropAudio, 1);
        ScoreBoard.OnFiveShotsMade -= ToggleStage4;

        leverContraption.animation.Play("Drop_Stage4");
    }
    #endregion

    #region Mode Changing
    /// <summary>
    /// Removes itself first so a later multiple of 20 does not run it again, then releases the car
    /// from FollowPosition, plays its clip and sounds, sets timerPlaying so Update starts counting,
    /// and starts the hoop coroutine.
    /// </summary>
    void StartTimer()
	{
        ScoreBoard.OnTwentyShotsMade -= StartTimer;

        startTime = Time.timeSinceLevelLoad;
		
		ScoreBoard.OnShotMade -= StartTimer;
        Car.GetComponent<FollowPosition>().enabled = false;
        Car.animation.Play();
        NGUITools.PlaySound(carDriveAudio);
        NGUITools.PlaySound(carDriveAudio2);
        NGUITools.PlaySound(flamingHoop);

        timerPlaying = true;

        StartCoroutine(SunHoopStuff());
    }
    // ramp up the difficulty by having the hoop move around
    IEnumerator SunHoopStuff()
    {
        GameObject sunHoop = GameObject.Find("SunHoop");
        sunHoop.animation.Play();

        sunHoop.GetComponentInChildren<PointSensor>().collider.enabled = true;

        // Waits one full length of the hoop's default clip before handing movement to HoopSlide.
        float waitTime = sunHoop.animation.clip.length;

        yield return new WaitForSeconds(waitTime);

        if (sunHoop == null)
        {
            yield break;
        }
        HoopSlide hs = sunHoop.GetComponent<HoopSlide>();

        // Random.Range with int arguments excludes the upper bound, so this gives 0 or 1, an even
        // chance of either direction.
        hs.switchDireciton = Random.Range(0, 2) == 0;
        hs.enabled = true;
    }
    /// <summary>
    /// Clearing the flags stops Update from calling this again; WallShots goes to the interactive
    /// car view with an end button instead of straight to the summary.
    /// </summary>
    void TimerEnded()
    {
        gamePlaying = timerPlaying = carPlaying = false;

        throwBallController.enabled = false;

        if (carController)
        {
            carController.canDrive = false;
        }

        if (ThrowBallOnSwipe.instance.mGameMode == ThrowBallOnSwipe.GameMode.WallShots)
        {
            StartCoroutine(AnimateCarStuff());
        }
        else
        {
            ShowGameSummary();
        }

        ScoreBoard.OnShotMade -= StartTimer;
        ScoreBoard.OnFiveShotsMade -= StartCar;
        NGUITools.PlaySound(buzzerEnd);
        NGUITools.PlaySound(GameOverAudio);

    }

    /// <summary>
    /// Runs entirely in its first step: it shows the wall's children hidden at setup, writes Goals
    /// to the final score label, caches the car scale, reparents the car under CarRotationParent,
    /// and hooks the drag and pinch gestures that EndGame unhooks.
    /// </summary>
    IEnumerator AnimateCarStuff()
    {
        Debug.LogWarning(Time.time);
        GameObject wall = GameObject.Find("Wall");
        wall.SetActiveRecursively(true);

        GameObject.Find("WallJunk").SetActiveRecursively(false);
        GameObject.Find("FinalWallScore").GetComponent<UILabel>().text = ScoreBoard.instance.Goals.ToString();
        
        CachedCarScale = Car.transform.localScale;
        Car.transform.parent = CarRotationParent.transform;

        FingerGestures.OnDragMove += OnDragMove;
        FingerGestures.OnPinchMove += OnPinchMove;

        gamePlaying = false;
		EndGameButton.SetActiveRecursively(true);
        yield break;
    }

    /// <summary>
    /// A Rigidbody is added on the first drag only, with position frozen, no gravity and no angular
    /// drag, so the spin set here keeps going after the finger lifts. Example: a delta.x of 3 gives
    /// 3 radians per second about the parent's negative forward axis.
    /// </summary>
    void OnDragMove(Vector2 startPos, Vector2 delta)
    {
        if (CarRotationParent.rigidbody == null)
        {
            CarRotationParent.AddComponent<Rigidbody>();
            CarRotationParent.rigidbody.constraints = RigidbodyConstraints.FreezePosition;
            CarRotationParent.rigidbody.useGravity = false;
            CarRotationParent.rigidbody.angularDrag = 0;
        }

        CarRotationParent.rigidbody.angularVelocity = CarRotationParent.transform.forward * -delta.x;
    }

    void OnPinchMove(Vector2 fingerOne, Vector2 fingerTwo, float delta)
    {
        // Scale is multiplied by 1 + delta/1000 per pinch event: delta 50 gives 1.05, delta -50
        // gives 0.95, and delta -1000 collapses it to zero.
        CarRotationParent.transform.localScale *= delta / 1000 + 1;
    }

    void StartCar()
    {
        ScoreBoard.OnTwentyShotsMade -= StartCar;

        carPlaying = true;
        carController.animation.Play();
    }

    void StartCarDriving()
    {
        ScoreBoard.OnFiveShotsMade -= StartCarDriving;

        carController.canDrive = true;
        timerPlaying = true;
        startTime = Time.timeSinceLevelLoad;
    }

    public void EndGame()
    {
        // The car is unparented and its cached scale restored only if it is still under
        // CarRotationParent, so calling this outside the WallShots end view leaves the car as it
        // is.
        if (Car.transform.parent == CarRotationParent.transform)
        {
            Car.transform.parent = null;
            Car.transform.localScale = CachedCarScale;
        }

        FingerGestures.OnDragMove -= OnDragMove;
        FingerGestures.OnPinchMove -= OnPinchMove;
        
        gamePlaying = false;
        EndGameButton.SetActiveRecursively(false);
        ShowGameSummary();

        Destroy(mWall);

		// FindObjectsOfType returns active objects only, so inactive balls are not destroyed here.
		Object[] balls = FindObjectsOfType(typeof(Ball));

		foreach (Ball ball in balls) {
			Destroy(ball.gameObject);
		}

		AmbientCrowdAudio.GetComponent<AudioSource>().Stop();
		AmbientCrowdAudio.active = false;
        ShowGameSummary();

    }

    void ShowGameSummary()
    {
        InGameMenu.SetActiveRecursively(false);
        EndGameMenu.active = true;
    }

    void PauseAudio()
    {
        // A new list each time, so only sources playing at the latest pause are resumed.
        pausedSources = new List<AudioSource>();
        // Sources are stopped rather than paused, so ResumeAudio's Play starts each clip again
        // from its beginning.
        AudioSource[] sources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        pausedSources.AddRange(System.Array.FindAll(sources, source => source.isPlaying));

        foreach (AudioSource source in pausedSources)
        {
            source.Stop();
        }
    }

    void ResumeAudio()
    {
        if (pausedSources == null)
        {
            return;
        }
        foreach (AudioSource source in pausedSources)
        {
            source.Play();
        }

        // Cleared so a second found tracker does not replay the sources.
        pausedSources.Clear();
    }

    /// <summary>
    /// EndGame finishes on the summary menu; that menu is hidden again here and the main menu shown
    /// instead.
    /// </summary>
    public void ResetGame()
    {
        EndGame();
        InGameMenu.SetActiveRecursively(false);
        EndGameMenu.SetActiveRecursively(false);
        MainMenu.active = true;
    }
    #endregion

    /// <summary>
    /// Audio and the normal time scale are restored only while gamePlaying; outside a round, a
    /// found tracker just updates the tracking state.
    /// </summary>
    public void FoundTracker(DefaultTrackableEventHandler tracker)
    {
        allTrackers.Add(tracker);
        isTracking = true;

        if (gamePlaying)
        {
            ResumeAudio();
            Time.timeScale = 1;
        }
    }

    public void LostTracker(DefaultTrackableEventHandler tracker)
    {
        allTrackers.Remove(tracker);

        if (allTrackers.Count == 0)
        {
            isTracking = false;
            Camera.main.transform.position = Vector3.up * -10;
            Camera.main.transform.rotation = Quaternion.Euler(90, 0, 0);
        }

        // With no tracker left during a round, Time.timeScale 0 freezes physics and the countdown
        // until FoundTracker sets it back to 1.
        if (gamePlaying && !isTracking)
        {
            PauseAudio();
            HideGameUI();
            ShowHelpUI();
            Time.timeScale = 0;
        }
    }
}
