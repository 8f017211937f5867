/*
 * Wraps the Android vibrator system service through JNI, fetching it from the current Unity
 * activity when constructed, so it works only in an Android player.
 */
using UnityEngine;

public class Vibrator
{
    AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

    AndroidJavaObject currentActivity => UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");

    private AndroidJavaObject vibrator;

    public Vibrator()
    {
        vibrator = currentActivity.Call<AndroidJavaObject>("getSystemService", "vibrator");

    }

    public void vibrate(long milliseconds)
    {
        vibrator.Call("vibrate", milliseconds);
    }

    public void vibrate(long[] pattern, int repeat)
    {
        // repeat is the pattern index to loop from, and -1 means play once, per Android's Vibrator
        // API.
        vibrator.Call("vibrate", pattern, repeat);
    }

    public void cancel()
    {
        vibrator.Call("cancel");
    }
}
