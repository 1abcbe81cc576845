// Stand-in for FingerGestures, the touch library: the events the scripts listen to, and the device's
// side that the host calls: a tap, a drag over a few frames, a pinch.
using System;
using UnityEngine;

public static class FingerGestures
{
    public static event Action<int, Vector2> OnFingerDown;
    public static event Action<Vector2, Vector2> OnDragBegin;
    public static event Action<Vector2, Vector2> OnDragMove;
    public static event Action<Vector2> OnDragEnd;
    public static event Action<Vector2, Vector2, float> OnPinchMove;

    public static void Tap(Vector2 position)
    {
        if (OnFingerDown != null) OnFingerDown(0, position);
    }

    /// <summary>Begin, a move each frame, then the end, over moves + 1 frames.</summary>
    public static void Drag(Vector2 from, Vector2 to, int moves = 5)
    {
        if (OnDragBegin != null) OnDragBegin(from, from);
        Vector2 last = from;
        for (int i = 1; i <= moves; i++)
        {
            Engine.Frame();
            Vector2 position = from + (to - from) * ((float)i / moves);
            if (OnDragMove != null) OnDragMove(position, position - last);
            last = position;
        }
        Engine.Frame();
        if (OnDragEnd != null) OnDragEnd(to);
    }

    public static void Pinch(float delta)
    {
        Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2), apart = new Vector2(delta / 2, 0);
        if (OnPinchMove != null) OnPinchMove(centre - apart, centre + apart, delta);
    }
}
