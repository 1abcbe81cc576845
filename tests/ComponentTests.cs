/*
 * Each test boots the engine, builds bare game objects and components inside Engine.Build, and
 * runs one Engine.Frame before it touches them. It then drives further single frames or timed
 * Engine.Run calls. After those runs it checks positions, parents, enabled flags, destroyed state,
 * multiplier counters and the sound lines printed along the way.
 */
using UnityEngine;
using Xunit;

/// <summary>The components that the game scene gives no place, each placed in an empty scene as the
/// engine loads one, then run frame by frame.</summary>
public class ComponentTests
{
    [Fact]
    public void MovingComponentsKeepTheirTimings()
    {
        ShrinkAndDie shrink = null;
        BlinkRiseText rise = null;
        LerpOrientation lerp = null;
        PG_Smooth smooth = null;
        FollowPosition follow = null;
        BallRelation held = null;
        HoopSlide slide = null;
        VelocityPrediciton predict = null;
        Transform destination = null, holder = null;
        Engine.Boot();
        Engine.Build(() =>
        {
            shrink = new GameObject("Shrink").AddComponent<ShrinkAndDie>();
            rise = new GameObject("Rise").AddComponent<BlinkRiseText>();
            rise.liftAmount = 2;
            rise.lifeTime = 1;
            destination = new GameObject("Destination").transform;
            destination.position = new Vector3(10, 0, 0);
            lerp = new GameObject("Lerp").AddComponent<LerpOrientation>();
            lerp.FinalDestination = destination;
            smooth = new GameObject("Smooth").AddComponent<PG_Smooth>();
            follow = new GameObject("Follow").AddComponent<FollowPosition>();
            follow.target = destination;
            holder = new GameObject("Holder").transform;
            held = new GameObject("Held").AddComponent<BallRelation>();
            // Holder and held both sit at the origin when held is parented, and the parent setter
            // keeps the world pose, so held's local position is zero and its world x should equal
            // the holder's.
            held.transform.parent = holder;
            slide = new GameObject("Slide").AddComponent<HoopSlide>();
            predict = new GameObject("Predict").AddComponent<VelocityPrediciton>();
        });
        // The positions below are set only after this first frame, so the second frame is the
        // first to see them.
        Engine.Frame();
        Assert.Same(destination, follow.transform.parent);
        smooth.transform.position = new Vector3(10, 0, 0);
        holder.position = new Vector3(0.2f, 0, 0);
        predict.transform.position = new Vector3(0.1f, 0, 0);
        Engine.Frame();
        Assert.Equal(2, smooth.transform.position.x, 3);
        // Holder at x 0.2 plus held's local 0 gives the expected world x 0.2.
        Assert.Equal(0.2f, held.transform.position.x, 3);
        Assert.Equal(0.6f, predict.PredictPosition(0.1f).x, 3);
        Assert.Equal(10, follow.transform.position.x, 3);
        // One frame after the holder moves from 0.2 to 1, held is expected to be disabled.
        holder.position = new Vector3(1, 0, 0);
        Engine.Frame();
        Assert.False(held.enabled);

        // These checks read values partway through: rise should be near 1, which is half its lift
        // of 2, and lerp near 5, which is half the way to destination at x 10.
        Engine.Run(0.45f);
        Assert.InRange(rise.transform.position.y, 0.9f, 1.1f);
        Assert.InRange(lerp.transform.position.x, 4.5f, 5.5f);
        Assert.InRange(slide.transform.position.x, -1.4f, -1f);
        Engine.Run(0.6f);
        // The plain comparison is needed because Object's == counts a destroyed component as null,
        // while Assert.Null would test the bare reference and fail.
        Assert.True(rise == null);
        Assert.Same(destination, lerp.transform.parent);
        // By 1.05 s in total, lerp is expected to sit under destination at x 10 and to be
        // disabled.
        Assert.Equal(10, lerp.transform.position.x, 3);
        Assert.False(lerp.enabled);

        // After 5.5 s more, shrink should be at about half scale, and 1.5 s after that it should
        // be destroyed, again read through Object's null comparison.
        Engine.Run(5.5f);
        Assert.InRange(shrink.transform.localScale.x, 0.4f, 0.55f);
        Engine.Run(1.5f);
        Assert.True(shrink == null);
    }

    [Fact]
    public void EffectComponentsActOnStartAndOnContact()
    {
        GameObject piece = null, depth = null, fire = null;
        ToggleFlame flame = null;
        Engine.Boot();
        Engine.Build(() =>
        {
            piece = new GameObject("Piece");
            piece.AddComponent<Collider>();
            new GameObject("Detonate").AddComponent<Detonate>().Children = new[] { piece, null };
            depth = new GameObject("Depth");
            depth.AddComponent<MeshRenderer>();
            depth.AddComponent<DepthRendering>();
            fire = new GameObject("Fire");
            new GameObject("Flame").transform.parent = fire.transform;
            flame = new GameObject("Toggle").AddComponent<ToggleFlame>();
            flame.fireObject = fire;
            // A fast and a slow ball into goal bars, a fast one into a pad, one through a gate.
            Target(0, false).AddComponent<GoalBars>().PingSound = new AudioClip { name = "ping" };
            Target(5, false).AddComponent<GoalBars>().PingSound = new AudioClip { name = "ping" };
            foreach (float x in new[] { 10f, 15f })
            {
                // x > 10 makes the target at 10 solid, so its ball should give the collision
                // sound, and the target at 15 a trigger, giving the trigger sound.
                PlayAudioOnCollision sounds = Target(x, x > 10).AddComponent<PlayAudioOnCollision>();
                sounds.collisionSound = new AudioClip { name = "thud" };
                sounds.triggerSound = new AudioClip { name = "chime" };
            }
            // Each ball box first touches a target at centre z 4.38. The speed-30 balls get there
            // after about 0.15 s and the speed-5 ball after about 0.88 s, all inside the
            // one-second run below.
            foreach (float x in new[] { 0f, 10f, 15f }) Ball(x, 30);
            Ball(5, 5);
        });
        Engine.Frame();
        // Piece was built with only a collider, so this read needs a Rigidbody added during the
        // first frame; without one, piece.rigidbody is null and the access throws.
        Assert.Equal(-8, piece.rigidbody.velocity.z);
        Assert.False(piece.rigidbody.useGravity);
        Assert.False(piece.collider.enabled);
        Assert.Equal(4000, depth.renderer.material.renderQueue);
        flame.HideFire();
        // GetComponentsInChildren keeps only the objects whose own active flag is set. So 0 means
        // both fire and its Flame child are inactive, and 2 means both are active again.
        Assert.Empty(fire.GetComponentsInChildren<Transform>());
        flame.ShowFire();
        Assert.Equal(2, fire.GetComponentsInChildren<Transform>().Length);

        // GameTests.Printed gathers what the one-second run prints. Exactly one line may read
        // "sound: ping", although both goal-bar balls reach their targets within the run.
        string printed = GameTests.Printed(() => Engine.Run(1));
        Assert.Single(printed.Split('\n'), line => line == "sound: ping");
        Assert.Contains("sound: thud", printed);
        Assert.Contains("sound: chime", printed);
    }

    /// <summary>
    /// A unit box at z 5 spans z 4.5 to 5.5 and has no rigidbody, so Physics only pairs it with a
    /// ball, whose body differs from its missing one.
    /// </summary>
    static GameObject Target(float x, bool trigger)
    {
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(x, 0, 5);
        target.AddComponent<Collider>().isTrigger = trigger;
        return target;
    }

    /// <summary>
    /// With gravity off, the ball moves straight along z at y 0 and keeps its speed until a
    /// contact.
    /// </summary>
    static void Ball(float x, float speed)
    {
        GameObject ball = new GameObject("Ball");
        ball.transform.position = new Vector3(x, 0, 0);
        ball.AddComponent<Collider>().size = Vector3.one * 0.24f;
        Rigidbody body = ball.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.velocity = new Vector3(0, 0, speed);
    }

    [Fact]
    public void ScoreTurnsRunsIntoMultipliersAndEndsTheHudAtTwentyBalls()
    {
        Score score = null;
        HUD hud = null;
        Engine.Boot();
        Engine.Build(() =>
        {
            hud = new GameObject("HUD").AddComponent<HUD>();
            score = new GameObject("Score").AddComponent<Score>();
            score.hud = hud.gameObject;
        });
        Engine.Frame();
        // The expected counts are x2 1 with fireBall still false after two balls, x3 1 with
        // fireBall true after three, and x2 2 after five.
        score.PlusBalls(1);
        score.PlusBalls(1);
        Assert.Equal(1, score.x2);
        Assert.False(score.fireBall);
        score.PlusBalls(1);
        Assert.Equal(1, score.x3);
        Assert.True(score.fireBall);
        score.PlusBalls(1);
        score.PlusBalls(1);
        Assert.Equal(2, score.x2);

        // With comboLost set, the next ball is expected to reset counterx3 to 0 and leave x3 at 1.
        score.comboLost = true;
        score.PlusBalls(1);
        Assert.Equal(0, score.counterx3);
        Assert.Equal(1, score.x3);

        // gameOver is read after a frame each time. It should stay false at nineteen counted balls
        // and turn true at twenty.
        score.CounterBalls(19);
        Engine.Frame();
        Assert.False(hud.gameOver);
        score.CounterBalls(1);
        Engine.Frame();
        Assert.True(hud.gameOver);
    }
}
