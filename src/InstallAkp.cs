/*
 * Starts the Android installer for an APK file through the Java bridge. It builds a VIEW intent
 * for a file URI with the package-archive MIME type and starts it from the current Unity activity.
 * On the first try it also adds the new-task flag and names the package installer activity
 * explicitly. If anything throws, it retries once without those two settings.
 */
using UnityEngine;

public class InstallAkp
{
    public static void InstallApk(string _ApkPath, bool _ExceptionRetry = false)
    {
        try
        {
            AndroidJavaClass mClass = new AndroidJavaClass("android.content.Intent");
            string mActionView = mClass.GetStatic<string>("ACTION_VIEW");
            int mFlagActivityNewTask = mClass.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK");

            AndroidJavaObject mIntent = new AndroidJavaObject("android.content.Intent", mActionView);
            AndroidJavaObject mFile = new AndroidJavaObject("java.io.File", _ApkPath);
            AndroidJavaObject mUri = new AndroidJavaClass("android.net.Uri").CallStatic<AndroidJavaObject>("fromFile", mFile);
            mIntent.Call<AndroidJavaObject>("setDataAndType", mUri, "application/vnd.android.package-archive");
            // The retry path leaves out the explicit installer component and the flag, so the
            // system picks the handler.
            if (!_ExceptionRetry)
            {
                mIntent.Call<AndroidJavaObject>("addFlags", mFlagActivityNewTask);
                mIntent.Call<AndroidJavaObject>("setClassName", "com.android.packageinstaller", "com.android.packageinstaller.PackageInstallerActivity");
            }

            AndroidJavaClass mClassCoreLua = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject mContext = mClassCoreLua.GetStatic<AndroidJavaObject>("currentActivity");
            mContext.Call("startActivity", mIntent);
        }
        catch(System.Exception e)
        {
            string mMsg = "Error:" + e.Message + " -- " + e.StackTrace;
            if (!_ExceptionRetry)
            {
                InstallApk(_ApkPath, true);
            }
            Debug.LogError(mMsg);
        }
    }
}
