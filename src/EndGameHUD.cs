/*
 * On each enable, copies the session's statistics from the ScoreBoard singleton into fields and
 * labels. If the final score is positive, it then reports those statistics to GameCommunity, syncs
 * the profile and logs the results and completion views and events. UpdateLabels must run first,
 * because HandleGameCommunity reads the fields it fills. If ScoreBoard.instance is missing, the
 * fields keep their previous values, which are zero the first time.
 */
using UnityEngine;

public class EndGameHUD : MonoBehaviour
{
	//STATISTICS LABELS
	public UILabel shotsMadeLabel;
	private int		shotsMade = 0;
	public UILabel shotsAttemptedLabel;
	private int 	shotsAttempted = 0;
	public UILabel accuracyLabel;
	private float	accuracy = 0;
	public UILabel biggestChainLabel;
	private int 	biggestChain = 0;
	public UILabel biggestChainEverLabel;
	private int		biggestChainEver = 0;
	public UILabel reactionTimeLabel;
	private float	reactionTime = 0;
	public UILabel finalScoreLabel;
	private int		finalScore = 0;
	
	void OnEnable()
	{
		UpdateGameRound();
	}

	void UpdateGameRound()
	{
		UpdateLabels();
		
		HandleGameCommunity();
		
	}

	void HandleGameCommunity()
	{
		if (finalScore > 0)
		{
			// Track achievements.
			GameCommunity.SetStatisticValue(GameCommunityStatisticCodes.timesPlayed, 1);
			// Each reported round counts as one play and a fixed 60 of time played.
			GameCommunity.SetStatisticValue(GameCommunityStatisticCodes.timePlayed, 60f);
			GameCommunity.SetStatisticValue(GameCommunityStatisticCodes.shotsMade, shotsMade);
			// Misses are derived as attempted minus made; for example, 10 attempted and 7 made
			// gives 3.
			GameCommunity.SetStatisticValue(GameCommunityStatisticCodes.shotsMissed, shotsAttempted - shotsMade);
			GameCommunity.SetHighScore(finalScore);			
			GameCommunity.SetStatisticValue(GameCommunityStatisticCodes.totalScore, finalScore);
			
			// Sync data with the server.
			GameCommunity.SyncProfileProgress();			
			
			// Track views and events.
			GameCommunity.TrackGameView("Results", "game-results");
			GameCommunity.TrackGameEvent("game-results", "action", 1);
			GameCommunity.TrackGameView("Complete Game", "game-complete");
			GameCommunity.TrackGameEvent("game-complete", "action", 1);
		}
	}

	void UpdateLabels()
	{
		if(ScoreBoard.instance == null)
			return;
			
		shotsMade = ScoreBoard.instance.shotsMade;
		shotsAttempted = ScoreBoard.instance.shotsShot;
		accuracy = ScoreBoard.instance.accuracy;
		biggestChain = ScoreBoard.instance.bestChainThisSession;
		
		shotsMadeLabel.text = shotsMade.ToString();
		shotsAttemptedLabel.text = shotsAttempted.ToString();
		// Accuracy is a fraction, so 0.856 is shown rounded as "86%".
		accuracyLabel.text = string.Format("{0:#0}%", accuracy*100);
		
		biggestChainLabel.text = biggestChain.ToString();
		
		finalScore = ScoreBoard.instance.Goals;
		// The format groups digits with commas, so 1234567 shows as "1,234,567", and the trailing
		// 0 makes a zero score show as "0".
		finalScoreLabel.text = string.Format("{0:###,###,###,##0}", finalScore);
	}
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
