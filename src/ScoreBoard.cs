/*
 * Keeps one round's scoring statistics and displays them; a single instance set in Start backs the
 * static wrappers that sensors and controllers call. madeShot raises static events on every made
 * shot and on multiples of 5 and 20, which MainController uses to advance stages and start the
 * timer. Update shows the remaining time while the controller's timer runs, and otherwise made
 * shots out of 20.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreBoard : MonoBehaviour
{
    public int Goals;
    public UILabel GoalLabel;

    public UILabel TimerLabel;

    public UILabel ShotsMadeLabel;
    public UILabel RemainingTypeLabel;
    public UILabel RemainingDataLabel;
    
    public static ScoreBoard instance;

    public int shotsMade;
    public int shotsMissed;
    public int shotsShot;
    public int currentChain;
    public int bestChain;
    public int bestChainThisSession;
    public List<float> reactionTimes;

	bool isChain;

    public GameObject ScoreBonusObject;

    public AudioClip CrowdCheer;

    public delegate void ShotMadeHandler();
    /// <summary>
    /// OnShotMade is raised by both madeShot and addPoint, so a bucket entry worth at least one
    /// point raises it twice.
    /// </summary>
    public static event ShotMadeHandler OnShotMade;
    public static event ShotMadeHandler OnFiveShotsMade;
    public static event ShotMadeHandler OnTwentyShotsMade;

    public delegate void ComboShots(int comboLength);
    public static event ComboShots OnCombo;

    
    #region Unity Manage
	void Start()
    {
        // Assigned in Start, so the static wrappers throw if called before this Start has run.
        instance = this;

        bestChain = PlayerPrefs.GetInt("bestChain", 0);

        resetShots();
    }
    void Update()
    {
        if (MainController.instance.timerPlaying)
        {
            // Example: playTime 25 and timeElapsed 3.2 give CeilToInt(21.8) = 22, shown as "0:22";
            // 65 seconds would show as "1:05".
            int remainingSeconds = Mathf.CeilToInt(MainController.instance.playTime - MainController.instance.timeElapsed);

            RemainingTypeLabel.text = "Time";
            RemainingDataLabel.text = string.Format("{0:0.}:{1:00.}", remainingSeconds / 60, remainingSeconds % 60);
        }
        else
        {
            RemainingTypeLabel.text = "Shots";
            RemainingDataLabel.text = shotsMade + "/20";
        }
    }
    #endregion
    #region Reaction Time Stuff
    public float bestReactionTime
    {
        get
        {
            // Starts at 100, so an empty list, or one whose times all exceed 100, returns 100.
            float res = 100;
            foreach (float f in reactionTimes)
            {
                if (f < res)
                {
                    res = f;
                }
            }
            return res;
        }
    }
    public float averageReactionTime
    {
        get
        {
            float sum = 0f;
            float count = 0f;

            foreach (float f in reactionTimes)
            {
                // Only times of 1 second or less count toward the average; with none it is 0.
                if (f <= 1)
                {
                    count++;
                    sum += f;
                }
             }

            return count > 0 ? sum/count : 0;
        }
    }
    #endregion

    public float accuracy
    {
        get
        {
            // With no shots taken, the float division gives NaN, or infinity if shots were made.
            return (float)shotsMade / shotsShot;
        }
    }

    void addShot()
    {
        shotsShot++;
    }

    /// <summary>
    /// The chain counts makes after the first in a row: three consecutive makes leave currentChain
    /// at 2, because the first make only sets isChain. At 20 made shots both milestone events fire,
    /// the five-shot one first.
    /// </summary>
    void madeShot()
    {
        shotsMade++;

        if (OnShotMade != null)
        {
            OnShotMade();
        }

        if (shotsMade % 5 == 0 && OnFiveShotsMade != null)
        {
            OnFiveShotsMade();
        }

        if (shotsMade % 20 == 0 && OnTwentyShotsMade != null)
        {
            OnTwentyShotsMade();
        }

        if (isChain)
        {
            currentChain++;
            if (OnCombo != null)
            {
                OnCombo(currentChain);
            }
            if (currentChain > bestChainThisSession)
            {
                bestChainThisSession = currentChain;
                
            }
            if (currentChain > bestChain)
            {
                bestChain = currentChain;
                PlayerPrefs.SetInt("bestChain", bestChain);
            }
            
        }
        isChain = true;
    }

    void missedShot()
    {
        isChain = false;
        currentChain = 0;
        shotsMissed++;
    }

    /// <summary>
    /// Goals and bestChain are kept; the caller zeroes Goals.
    /// </summary>
    void resetShots()
    {
        shotsMade = shotsMissed = shotsShot = currentChain = bestChainThisSession = 0;
        isChain = false;
        GoalLabel.text = "0";
        reactionTimes.Clear();
    }

    void addPoint(int points)
    {
        if (points < 1) {
            return;
        }
        Goals += points;

        GameObject scorePopup  = Instantiate(ScoreBonusObject) as GameObject;
        scorePopup.GetComponentInChildren<UILabel>().text = "+" + points;
        scorePopup.transform.parent = MainController.instance.InGameMenu.transform;
        
        GoalLabel.text = Goals.ToString();
        if (OnShotMade != null)
        {
            OnShotMade();
        }

        // The AudioSource returned by PlaySound is scheduled for destruction 1.5 seconds later.
        Destroy(NGUITools.PlaySound(CrowdCheer),1.5f);
    }

    #region static accessor methods
    public static void AddShot()
    {
        instance.addShot();
    }
    public static void AddPoint(int points = 1)
    {
        instance.addPoint(points);
    }
    public static void MissedShot()
    {
        instance.missedShot();
    }
    public static void MadeShot()
    {
        instance.madeShot();
    }
    public static void ResetShots()
    {
        instance.resetShots();
    }

    /// <summary>
    /// The default of 1 sits exactly at the limit that averageReactionTime still includes.
    /// </summary>
    public static void AddReactionTime(float f = 1)
    {
        instance.reactionTimes.Add(f);
    }
    #endregion

}
