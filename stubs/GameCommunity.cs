// Stand-in for the game-community platform (sign-in, analytics and social service). Not rebuilt: the
// player can only choose "later" at its sign-in prompt; every other call prints one line and keeps
// what a later call reads.
using System;
using System.Collections.Generic;
using System.Linq;
using com.ootii.Messages;

public static class GameCommunityStatisticCodes
{
    public const string timesPlayed = "times-played";
    public const string timePlayed = "time-played";
    public const string shotsMade = "shots-made";
    public const string shotsMissed = "shots-missed";
    public const string totalScore = "total-score";
}

public static class GameCommunityPlatformMessages
{
    public const string gameCommunityLoginDefer = "game-community-login-defer";
}

public static class GameCommunity
{
    /// <summary>Set once the player has chosen "later" at the sign-in prompt.</summary>
    public static bool deferred;
    static readonly Dictionary<string, float> statistics = new Dictionary<string, float>();
    static int highScore;

    public static bool ShouldSetupGame()
    {
        if (!deferred) Console.WriteLine("community: sign in to play, or later");
        return deferred;
    }

    /// <summary>The player's "later" at the sign-in prompt.</summary>
    public static void Later()
    {
        deferred = true;
        Messenger.SendMessage(GameCommunityPlatformMessages.gameCommunityLoginDefer);
    }

    public static void TrackGameView(string title, string code) { Console.WriteLine("community view: " + title + " (" + code + ")"); }
    public static void TrackGameEvent(string code, string action, int value) { Console.WriteLine("community event: " + code + " " + action + " " + value); }

    public static void SetStatisticValue(string code, float value)
    {
        statistics[code] = value;
        Console.WriteLine("community stat: " + code + " = " + value);
    }

    public static void SetHighScore(int score)
    {
        highScore = Math.Max(highScore, score);
        Console.WriteLine("community high score: " + highScore);
    }

    public static void SyncProfileProgress()
    {
        Console.WriteLine("community sync: " + string.Join(", ", statistics.Select(s => s.Key + "=" + s.Value)) + ", high score " + highScore);
    }

    public static void ShowGameCommunity() { Console.WriteLine("community screen: high score " + highScore); }
    public static void LikeUrl(string url) { Console.WriteLine("community like: " + url); }
    public static void LikeCurrentApp() { Console.WriteLine("community like: this app"); }
}

public static class Platforms
{
    public static void ShowWebView(string title, string url) { Console.WriteLine("web view: " + title + " " + url); }
}
