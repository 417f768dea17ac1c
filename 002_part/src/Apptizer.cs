/*
 * Gets the application context from Unity's current Android activity, builds an AdManager Java
 * object with it, and calls sendConversion with a URL-scheme string.
 */
using UnityEngine;

public class Apptizer
{
    public static void Init ()
    {

        AndroidJavaClass wUnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        AndroidJavaObject wCurrentActivity = wUnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
        AndroidJavaObject wContext = wCurrentActivity.Call<AndroidJavaObject> ("getApplicationContext");

        AndroidJavaObject wAdManager = new AndroidJavaObject ("jp.APPTIZER.android.AdManager", wContext);

        wAdManager.Call ("sendConversion", "jp.prirovia.kotodama://");
    }
}
