using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>Launches the example as a player would, with no saved PlayerPrefs and no sign-in
    /// choice yet, then runs the commands; returns what it printed.</summary>
    static string Play(string gameMode, string throwMode, params string[] commands)
    {
        File.Delete("PlayerPrefs.txt");
        GameCommunity.deferred = false;
        return Printed(() =>
        {
            Program.Launch(gameMode, throwMode);
            Engine.Run(0.1f);
            foreach (string command in commands) Program.Command(command);
        });
    }

    static string Then(params string[] commands)
    {
        return Printed(() => { foreach (string command in commands) Program.Command(command); });
    }

    static string Printed(Action run)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { run(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    [Fact]
    public void BallDroppedThroughBucketAddsItsPointsAndAMadeShot()
    {
        Play("WallShots", "Arc", "press PlayAgainButtonClicked", "later");
        Transform bucket = GameObject.Find("Bucket").transform;
        Object.Instantiate(ThrowBallOnSwipe.instance.ball, bucket.position + Vector3.up * 2, Quaternion.identity);
        Engine.Run(1);
        Assert.Equal(2, ScoreBoard.instance.Goals);
        Assert.Equal(1, ScoreBoard.instance.shotsMade);
    }
}
