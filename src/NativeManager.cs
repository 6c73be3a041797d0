/*
 * Sends a JSON string to the host app: on Android by calling callApp on the current Unity
 * activity, and on iOS through the linked native callApp function. On any other platform the
 * message is dropped, so no callback follows.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class NativeManager : MonoBehaviour {

    #region INTERFACE

    /// <summary>
    /// Resolved from code linked into the iOS player.
    /// </summary>
    [DllImport ("__Internal")]
	private static extern void callApp(string content);

    #endregion

    public static void callNativeFunc(string content)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            
                using(AndroidJavaClass playerGer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using(AndroidJavaObject activityGer = playerGer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        activityGer.Call("callApp", new object[]{content});
                    }
                }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            callApp(content);
        }
    }
}
