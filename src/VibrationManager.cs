using UnityEngine;

/// <summary>
/// The device's vibrator: whether there is one, and a buzz of a given length.
/// </summary>
public static class VibrationManager
{
    public static bool HasVibrator()
    {
        return SystemInfo.supportsVibration;
    }

    // The engine's own call has no length; the device buzzes for its default time.
    public static void Vibrate(long milliseconds)
    {
        if (HasVibrator())
            Handheld.Vibrate();
    }
}
