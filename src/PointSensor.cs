/*
 * Scores a ball entering this trigger. A rigidbody tagged "Ball" has its ShrinkAndDie disabled and
 * its velocity zeroed, adds points to ScoreBoard, and counts as a made shot when isBucket is set.
 * It is then marked good, FlashText flashes, and entrySound plays.
 */
using UnityEngine;
using System.Collections;

public class PointSensor : MonoBehaviour {

	public AudioClip entrySound;

	public int points;

	public bool isBucket;

	public UILabel FlashText;

	public Color flashTextColor = Color.yellow;
	public Color flashTextOutlineColor = Color.red;
	public float flashSpeed = 0.15f;

	/// <summary>
	/// Captured in Start so FlashColors can switch back after each highlight.
	/// </summary>
	Color flashTextOriginalColor;
	Color flashTextOriginalOutlineColor;

    bool isFlashing = false;


	// Use this for initialization
	void Start () {
        if (FlashText != null)
        {
            flashTextOriginalColor = FlashText.color;
            flashTextOriginalOutlineColor = FlashText.effectColor;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider c) {
		Rigidbody body = c.attachedRigidbody;
		if (body && body.CompareTag("Ball")) {
            body.GetComponent<ShrinkAndDie>().enabled = false;

            StartCoroutine(FlashColors());
			body.velocity = Vector3.zero;
			// AddPoint ignores values below 1, so a sensor worth 0 points still counts a bucket
			// shot through MadeShot.
			ScoreBoard.AddPoint(points);
			if (isBucket) {
				ScoreBoard.MadeShot();
			}
            Ball ball = body.GetComponent<Ball>();
            if (ball != null)
            {
                ball.isGood = true;
            }
			NGUITools.PlaySound (entrySound);

		}
	}

    void OnDestroy()
    {
        StopAllCoroutines();
    }

	/// <summary>
	/// The isFlashing guard drops a new flash while one is running; three highlight-and-restore
	/// cycles of flashSpeed each take 6 × 0.15 = 0.9 seconds by default.
	/// </summary>
	IEnumerator FlashColors () {
        if (isFlashing)
        {
            yield break;
        }

        isFlashing = true;

        if (!FlashText) {
			yield break;
		}
		FlashText.color = flashTextColor;
		FlashText.effectColor = flashTextOutlineColor;
		yield return new WaitForSeconds(flashSpeed);
		FlashText.color = flashTextOriginalColor;
		FlashText.effectColor = flashTextOriginalOutlineColor;
		yield return new WaitForSeconds(flashSpeed);
		FlashText.color = flashTextColor;
		FlashText.effectColor = flashTextOutlineColor;
		yield return new WaitForSeconds(flashSpeed);
		FlashText.color = flashTextOriginalColor;
		FlashText.effectColor = flashTextOriginalOutlineColor;
		yield return new WaitForSeconds(flashSpeed);
		FlashText.color = flashTextColor;
		FlashText.effectColor = flashTextOutlineColor;
		yield return new WaitForSeconds(flashSpeed);
		FlashText.color = flashTextOriginalColor;
		FlashText.effectColor = flashTextOriginalOutlineColor;
		yield return new WaitForSeconds(flashSpeed);

        isFlashing = false;

	}
}
