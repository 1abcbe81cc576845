// Stand-in for the marker tracker's camera device: it keeps and prints the focus mode it is given.
using System;

public class CameraDevice
{
    public enum FocusMode { FOCUS_MODE_CONTINUOUSAUTO }

    public static readonly CameraDevice Instance = new CameraDevice();
    public FocusMode? focusMode;

    public bool SetFocusMode(FocusMode mode)
    {
        focusMode = mode;
        Console.WriteLine("camera focus: " + mode);
        return true;
    }
}
