/*
 * Queries Android's PackageManager through Unity's JNI bridge, using the current UnityPlayer
 * activity, to test for another app or start it by package name.
 */
using System;
using UnityEngine;

namespace Extensions.Android
{
    public static class AndroidExtensions
    {
        /// <summary>
        /// checks if the app is installed with given bundleId
        /// </summary>
        /// <returns><c>true</c>, if the app is installed, <c>false</c> otherwise.</returns>
        /// <param name="bundleID">Bundle identifier.</param>
        public static bool IsAppInstalled(string bundleID)
        {
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");

            // Logger.Message prints only when DEBUG_LOG_MASTER_ON and an info or notice symbol are
            // defined.
            Logger.Message(" ********LaunchOtherApp ");

            AndroidJavaObject launchIntent = null;
            try
            {
                // Android returns null here both for a missing package and for a package without a
                // launcher activity, so false means the app cannot be launched.
                launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
            }
            catch (System.Exception e)
            {
                // A failed call is only logged; launchIntent stays null and the method returns
                // false.
                Logger.Message("exception" + e.Message);
            }
            if (launchIntent == null)
                return false;

            return true;
        }


        /// <summary>
        /// This Function launches the app if its installed.
        /// </summary>
        /// <param name="bundleID">Bundle ID.</param>
        public static void RunAppIfInstalled(string bundleID)
        {
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");

            Logger.Message("Launching " + bundleID);

            AndroidJavaObject launchIntent = null;
            try
            {
                // Any exception from the lookup or from startActivity is logged and swallowed, so
                // the caller gets no sign that nothing launched.
                launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
                ca.Call("startActivity", launchIntent);

            }
            catch (System.Exception e)
            {
                Logger.Message(e.Message);
            }
        }
    }
}
