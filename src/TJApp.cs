/*
 * Exposes the app channel and quit call from VELMENEX.APP.Api, and shows a toast through an
 * Android Java helper, falling back to a log line on other platforms.
 */
using UnityEngine;

public static class TJApp
{
    public static string channel
    {
        get { return VELMENEX.APP.Api.channel; }
    }
    public static void Quit()
    {
        VELMENEX.APP.Api.Quit();
    }
    public static void ShowToast(string msg)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                using (AndroidJavaClass cls_appHelper = new AndroidJavaClass("tj.tools.unity.AppHelper")) cls_appHelper.CallStatic("ShowToast", msg);
                break;
            default:
                Debug.Log("ShowToast = " + msg);
                break;
        }
    }
}
