/*
 * Turns finger drags into thrown balls. Drag-begin records where and when the swipe started,
 * drag-move aims the nub and sets the power pointer, and drag-end picks a throw by mode, spawns a
 * copy of ball and logs the shot and reaction time on ScoreBoard. Update refreshes the range state
 * each frame, and that state decides whether a release throws at all. Hiding showBall after a
 * throw starts a half-second cooldown in Update, after which it reappears and the reaction timer
 * restarts.
 */
using UnityEngine;

public class ThrowBallOnSwipe : MonoBehaviour
{
    public enum ThrowModes { Pitch, Roll, Arc }
    public enum GameMode { CarShots, WallShots }
    public enum ThrowRange { TooClose, BehindBoard, Point2, Point3 }

    public GameMode mGameMode = GameMode.CarShots;

    public GameObject ball;
    public GameObject showBall;
    public Vector2 swipeDirection;
    public float deviationAngle = 25.0f;
    public ThrowModes mThrowMode = ThrowModes.Roll;

    public bool isSwiping;
    public float buildTime;
    public float powerBuilt;
    public float aimNubRange = 50;

    public GameObject aimNub;
    public GameObject PowerPointer;
    public static ThrowBallOnSwipe instance;
    public ThrowRange mThrowRange = ThrowRange.TooClose;
    /// <summary>
    /// Seconds left before a hidden showBall reappears; reset to 0.5 each time it expires.
    /// </summary>
    private float shotCooldown = 0.5f;
    private float ballAppearTime;
    public float minRange = 10.0f;
    public bool enableTooClose = true;
    public UILabel PlayerRangeText;

    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled component receives no drag
        // events.
        FingerGestures.OnDragBegin += StartDragging;
        FingerGestures.OnDragEnd += FinishDrag;
        FingerGestures.OnDragMove += KeepDragging;
        instance = this;
        showBall.SetActiveRecursively(true);
        ballAppearTime = Time.timeSinceLevelLoad;
    }

    void OnDisable()
    {
        FingerGestures.OnDragBegin -= StartDragging;
        FingerGestures.OnDragEnd -= FinishDrag;
        FingerGestures.OnDragMove -= KeepDragging;

        if (showBall)
            showBall.SetActiveRecursively(false);
    }

    void Update()
    {
        if (showBall.active == false)
        {
            shotCooldown -= Time.deltaTime;

            if (shotCooldown <= 0.0f)
            {
                shotCooldown = 0.5f;
                showBall.SetActiveRecursively(true);
                ballAppearTime = Time.timeSinceLevelLoad;
            }
        }

        UpdateThrowRange();
        UpdateRangeText();

        if (!isDragging)
        {
            // While no drag is active, the pointer eases back toward y = 200. The scale formula
            // mirrors KeepDragging, so y = 150 gives scale 1.5, the same as a drag power of 0.5.
            Vector3 powerPos = PowerPointer.transform.localPosition;
            powerPos.y = Mathf.SmoothStep(powerPos.y, 200, 0.25f);
            PowerPointer.transform.localScale = Vector3.one * (1 + (200 - powerPos.y) / 100);
            PowerPointer.transform.localPosition = powerPos;
        }
    }

    void UpdateRangeText()
    {
        if (PlayerRangeText == null)
            return;

        PlayerRangeText.text = (mThrowRange == ThrowRange.BehindBoard) ? "Behind Board" :
                               (mThrowRange == ThrowRange.TooClose) ? "Too Close" :
                               (mThrowRange == ThrowRange.Point2) ? "2 Point Range" :
                               (mThrowRange == ThrowRange.Point3) ? "3 Point Range" : "Invalid Data";
    }

    public float angleAtGoal;
    public float angleOfView;
    void UpdateThrowRange()
    {
        // Distance of the camera from the world origin in the horizontal plane, ignoring height.
        float distance = Vector2.Distance(new Vector2(Camera.main.transform.position.x, Camera.main.transform.position.z), Vector2.zero);

        if (distance < minRange && enableTooClose)
        {
            // Shows progress toward minRange as a rounded percentage, e.g. distance 5 with
            // minRange 10 shows 50%.
            distanceLabel.text = string.Format("{0:#0.}%", 100 * distance / minRange);
            mThrowRange = ThrowRange.TooClose;
            return;
        }

        // Distances at or past minRange, or any distance with enableTooClose off, count as
        // two-point range.
        mThrowRange = ThrowRange.Point2;
    }

    public Transform target;
    public UILabel distanceLabel;

    float startTime;
    Vector2 startPosition;
    bool isDragging = false;
    void StartDragging(Vector2 fingerPos, Vector2 startPos)
    {
        startTime = Time.timeSinceLevelLoad;
        startPosition = fingerPos;
        isDragging = true;
    }

    void KeepDragging(Vector2 fingerPos, Vector2 delta)
    {
        // Measured from where the drag began, so aim and power follow the whole swipe rather than
        // the last move.
        swipeDirection = fingerPos - startPosition;

        if (aimNub != null)
            aimNub.transform.localPosition = new Vector3(swipeDirection.normalized.x, swipeDirection.normalized.y, 0) * aimNubRange;

        // A swipe one fifth of the screen height gives full power: with height 1000, a 100-pixel
        // swipe gives 0.5, moving the pointer to y = 150 at scale 1.5.
        powerBuilt = Mathf.Clamp01(swipeDirection.magnitude / Screen.height * 5);
        Vector3 pos = PowerPointer.transform.localPosition;
        pos.y = 200 + 100 * -powerBuilt;
        PowerPointer.transform.localScale = Vector3.one * (1 + powerBuilt);
        PowerPointer.transform.localPosition = pos;
        // The 0.15 floor is applied after the pointer is drawn, so the pointer can show less power
        // than a throw uses.
        powerBuilt = Mathf.Clamp(powerBuilt, 0.15f, 1);
    }

    void FinishDrag(Vector2 fingerPos)
    {
        // Cleared before the range check so Update eases the pointer back even when nothing is
        // thrown.
        isDragging = false;

        if (mThrowRange == ThrowRange.TooClose ||
            mThrowRange == ThrowRange.BehindBoard)
            return;

        swipeDirection = fingerPos - startPosition;

        if (aimNub != null)
            aimNub.transform.localPosition = new Vector3(swipeDirection.normalized.x, swipeDirection.normalized.y, 0) * aimNubRange;

        buildTime = Time.timeSinceLevelLoad - startTime;
        // Of the throw methods only RollBall reads buildTime, where a quicker swipe rolls harder.
        buildTime = Mathf.Clamp(buildTime, 0.1f, 0.5f);

        // Recomputed from the release point with the same 0.15 floor as KeepDragging.
        powerBuilt = Mathf.Clamp(swipeDirection.magnitude / Screen.height * 5, 0.15f, 1);

		// If the ball is hidden, the swipe is in cooldown, and an arc needs a tracked marker: either
		// way nothing is thrown and no shot is counted.
		if (!showBall.active || (mThrowMode == ThrowModes.Arc && !MainController.instance.isTracking)) {

			return;
		}

        switch (mThrowMode)
        {
            case ThrowModes.Pitch:
                ThrowBall();
                break;
            case ThrowModes.Roll:
                RollBall();
                break;
            case ThrowModes.Arc:
				switch(mGameMode)
				{
					case GameMode.CarShots:
						ArcBall();
						break;
					case GameMode.WallShots:
						ArcBallNoTarget();
						break;
				}
                break;
        }

        ScoreBoard.AddShot();
        // Hiding showBall starts Update's cooldown; reaction time runs from when the ball last
        // appeared to this release.
        showBall.SetActiveRecursively(false);
        float reactionTime = Time.timeSinceLevelLoad - ballAppearTime;
        ScoreBoard.AddReactionTime(reactionTime);
        buildTime = 0.0f;
        swipeDirection = Vector2.zero;
        isSwiping = false;
    }

    void ArcBall()
    {
        if (!MainController.instance.isTracking)
            return;

        GameObject newguy = (GameObject)Instantiate(ball, showBall.transform.position, ball.transform.rotation);

        Vector3 destination;

        // Within 5 degrees the ball goes at target, shifted toward the camera's right by half a
        // unit times the swipe's horizontal part.
        if (Mathf.Abs(angleOfView) < 5)
        {
            destination = target.position;
            destination -= Vector3.Cross(Camera.main.transform.forward, Vector3.up) * 0.5f * swipeDirection.normalized.x;
        }
        else
        {
            // Otherwise aims at whatever the screen-centre ray hits, or 10 units ahead if it hits
            // nothing.
            Debug.Log("miss");
            destination = Camera.main.transform.position + Camera.main.transform.forward * 10;

            RaycastHit raycast;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2)), out raycast))
            {
                destination = raycast.point;
            }
        }

        // The launch angle rises with power: 17.5 degrees at the 0.15 floor, 60 at full power.
        float angle = 10 + powerBuilt * 50;
        newguy.rigidbody.velocity = ParabolicVelocity(newguy.transform, destination, angle);
        newguy.rigidbody.angularVelocity = newguy.transform.forward * 5;
    }

    void ArcBallNoTarget()
    {
        if (!MainController.instance.isTracking)
            return;

        GameObject newguy = (GameObject)Instantiate(ball, showBall.transform.position, ball.transform.rotation);

        Vector3 destination = Vector3.zero;

        RaycastHit raycast;
        // Tries a ray through two thirds of the screen height, then the centre, then a point 40
        // units ahead.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height * 2 / 3)), out raycast))
        {
            destination = raycast.point;
        }
        else if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2)), out raycast))
        {
            destination = raycast.point;
        }
        else
        {
            destination = Camera.main.transform.position + Camera.main.transform.forward * 40;
        }

        Debug.DrawLine(Camera.main.transform.position, destination, Color.cyan, 5.0f);

        // Adds height scatter of up to half a unit scaled by power, and shifts sideways by the
        // swipe's horizontal part.
        destination.y += Random.Range(-0.5f, 0.5f) * powerBuilt;
        destination.x += swipeDirection.normalized.x;

        // Flatter than ArcBall: 11 degrees at the power floor, 45 at full power.
        float angle = 5 + powerBuilt * 40;
        newguy.rigidbody.velocity = ParabolicVelocity(newguy.transform, destination, angle);
        newguy.rigidbody.angularVelocity = newguy.transform.forward * 5;
    }

    /// <summary>
    /// Launch speed at angle degrees that lands on endPosition under Physics.gravity, from v² =
    /// -g·x² / (2·(y − x·tanθ)·cos²θ). For x = 10, y = 0 and 45 degrees this gives √98.1 ≈ 9.9.
    /// </summary>
    Vector3 ParabolicVelocity(Transform startPosition, Vector3 endPosition, float angle)
    {
        Vector3 toTarget = endPosition - startPosition.position;
        float angleRadians = angle * Mathf.Deg2Rad;

        float targetY = toTarget.y;
        toTarget.y = 0;
        float x = toTarget.magnitude;

        float velocity = Mathf.Sqrt(-0.5f * Physics.gravity.magnitude * Mathf.Pow(x, 2) / ((targetY - x * Mathf.Tan(angleRadians)) * (Mathf.Cos(angleRadians) * Mathf.Cos(angleRadians))));

        Vector3 cross = Vector3.Cross(toTarget, Vector3.up);
        Debug.DrawLine(startPosition.position, startPosition.position + toTarget, Color.cyan, 3);
        Debug.DrawLine(startPosition.position, startPosition.position + cross * 2, Color.red, 3);

        // Tilts the flattened direction upward by angle around the horizontal axis at right angles
        // to it.
        toTarget = Quaternion.AngleAxis(angle, cross) * toTarget;

        // NaN comes when y − x·tanθ is not negative, i.e. the target sits on or above the launch
        // line. For example, 10 up at x = 5 fails at 45 degrees, and the retry at 70 succeeds.
        if (float.IsNaN(velocity))
        {
            return ParabolicVelocity(startPosition, endPosition, angle + 25);
        }

        return toTarget.normalized * velocity;
    }

    void RollBall()
    {
        RaycastHit raycast;
        // Places the ball where a ray through the bottom centre of the screen lands, lifted to
        // height 1.
        Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, 0)), out raycast);

        Vector3 playerPosition = new Vector3(raycast.point.x, 1, raycast.point.z);
        GameObject newBall = (GameObject)Instantiate(ball, playerPosition, Quaternion.identity);

        // Rolls along this object's forward direction with its vertical part removed.
        Vector3 throwDirection = new Vector3(transform.forward.x, 0, transform.forward.z).normalized;

        float angle = deviationAngle * swipeDirection.normalized.x;

        if (swipeDirection.y < 0)
        {
            angle = -angle;
        }

        throwDirection = Quaternion.AngleAxis(angle, Vector3.up) * throwDirection;

        // Quicker swipes roll harder: 0.1 s gives 14, and 0.5 s or longer gives 10.
        float ballPower = 5 + (10 * (1 - buildTime));

        newBall.rigidbody.AddForce(throwDirection * ballPower, ForceMode.Impulse);
        newBall.rigidbody.AddTorque(showBall.transform.forward * 10, ForceMode.VelocityChange);
    }

    void ThrowBall()
    {
        GameObject newBall = (GameObject)Instantiate(ball, showBall.transform.position, ball.transform.rotation);

        // Pitched along the camera's view, turned sideways by the swipe as RollBall turns its roll.
        Vector3 throwDirection = Quaternion.AngleAxis(deviationAngle * swipeDirection.normalized.x, Vector3.up) * Camera.main.transform.forward;

        newBall.rigidbody.AddForce(throwDirection * (5 + 10 * powerBuilt), ForceMode.Impulse);
    }
}
