// Stand-in for NGUI, the interface library: widgets keep their values and nothing is drawn;
// PlaySound prints the clip it plays.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    public Color color;
    public Pivot pivot;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
    public Color effectColor;
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight;
}

public class UICamera : MonoBehaviour
{
    /// <summary>The camera of the first active UICamera.</summary>
    public static Camera mainCamera
    {
        get
        {
            UICamera first = FindObjectOfType(typeof(UICamera)) as UICamera;
            return first ? first.GetComponent<Camera>() : null;
        }
    }
}

public static class NGUITools
{
    static AudioSource source;

    /// <summary>Plays on one AudioSource that it keeps, made again when destroyed.</summary>
    public static AudioSource PlaySound(AudioClip clip, float volume = 1)
    {
        if (clip == null) return null;
        if (source == null) source = new GameObject("NGUI Sound").AddComponent<AudioSource>();
        Console.WriteLine("sound: " + clip.name);
        source.clip = clip;
        source.Play();
        return source;
    }
}
