/*
 * Static helpers that reach Android platform code through Unity's JNI bridge. Most methods call a
 * static method on a Java helper class and pass the current Unity activity where that method takes
 * one. Off Android they return a fixed fallback or do nothing. The fallback is false, a message
 * string or an empty string, depending on the method. ShareScreenshot saves a PNG file and offers
 * it through an Android send intent.
 */
using UnityEngine;
using System.IO;
using System;

public class clAndroidTools : UnityEngine.MonoBehaviour {
	
	/// <summary>
	/// Reads android.os.Build.VERSION.SDK_INT through raw JNI, where "I" is the JNI signature for
	/// int. This method has no platform check, so the caller must already be on Android.
	/// </summary>
	public static int mGetSDKLevel()
	{
		IntPtr versionClass = AndroidJNI.FindClass ("android.os.Build$VERSION");
		IntPtr SDK_INT = AndroidJNI.GetStaticFieldID (versionClass, "SDK_INT", "I");
		
		return AndroidJNI.GetStaticIntField(versionClass, SDK_INT);
	}

    /// <summary>
    /// The Java method receives the activity taken from UnityPlayer.currentActivity. Off Android
    /// this reports not connected; clAdManager.mNoAds only calls it on Android.
    /// </summary>
    public static bool mIsConnected()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass clJavaAndroidTools = new AndroidJavaClass("com.cyvivel.unityandroidtools.AndroidTools");
            AndroidJavaClass classPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = classPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            return clJavaAndroidTools.CallStatic<bool>("mIsConnected", activity);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Off Android the result is an explanatory message, not a language code, so it cannot be told
    /// apart from a code by format alone.
    /// </summary>
    public static string mGetAndroidLocaleLanguageCode()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass clJavaAndroidTools = new AndroidJavaClass("com.cyvivel.unityandroidtools.AndroidTools");
            return clJavaAndroidTools.CallStatic<string>("mGetLocaleLanguageCode");
        }
        else
        {
            return "Not on Android Platform when requesting locale";
        }
    }

    /// <summary>
    /// Uses the same off-Android message as the language lookup.
    /// </summary>
    public static string mGetAndroidLocaleCountryCode()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass clJavaAndroidTools = new AndroidJavaClass("com.cyvivel.unityandroidtools.AndroidTools");
            return clJavaAndroidTools.CallStatic<string>("mGetLocaleCountryCode");
        }
        else
        {
            return "Not on Android Platform when requesting locale";
        }
    }

    /// <summary>
    /// Hands the given SKU to the Java side and returns its result unchanged.
    /// </summary>
    public static string mGetProductSKU(string theSku)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass clJavaAndroidTools = new AndroidJavaClass("com.cyvivel.unityandroidtools.AndroidTools");
            return clJavaAndroidTools.CallStatic<string>("mGetProductSKU", theSku);
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Like the other configuration getters here, returns an empty string off Android.
    /// </summary>
    public static string mGetAppPublicKey()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass clJavaAndroidTools = new AndroidJavaClass("com.cyvivel.unityandroidtools.AndroidTools");
            return clJavaAndroidTools.CallStatic<string>("mGetAppPublicKey");
        }
        else
        {
            return string.Empty;
        }
    }

    public static string mGetGoogleLeaderboardID()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass clJavaAndroidTools = new AndroidJavaClass("com.cyvivel.unityandroidtools.AndroidTools");
            return clJavaAndroidTools.CallStatic<string>("mGetGoogleLeaderboardID");
        }
        else
        {
            return string.Empty;
        }
    }

	/// <summary>
	/// Passes the current activity to the Java helper; off Android the call is skipped.
	/// </summary>
	public static void mCallFacebook()
	{
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass clJavaAndroidTools = new AndroidJavaClass ("com.cyvivel.unityandroidtools.AndroidTools");
			AndroidJavaClass classPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = classPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
			clJavaAndroidTools.CallStatic ("mCallFacebookTelbetor", activity);
		}
	}

    public static void mCallInstagram()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass clJavaAndroidTools = new AndroidJavaClass("com.cyvivel.unityandroidtools.AndroidTools");
            AndroidJavaClass classPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = classPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // The Java method called here is mCallFacebookInstagram.
            clJavaAndroidTools.CallStatic("mCallFacebookInstagram", activity);
        }
    }

	public static void mCallTelbetorInterstitiel()
	{
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass clJavaAndroidTools = new AndroidJavaClass ("com.cyvivel.unityandroidtools.AndroidTools");
			AndroidJavaClass classPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = classPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
			clJavaAndroidTools.CallStatic ("mCreateTelbetorInterstitiel", activity);
		}
	}

    /// <summary>
    /// Encodes the texture as PNG and writes it under persistentDataPath. The file is named from
    /// the local time, down to the second.
    /// </summary>
    public static void ShareScreenshot(Texture2D screenTexture, string messageTxt, string subjectTxt)
    {
        byte[] dataToSave = screenTexture.EncodeToPNG();
        string destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        File.WriteAllBytes(destination, dataToSave);

        // Only the editor is excluded here, so the file is written there too. The intent steps use
        // Android classes directly.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            // Builds an ACTION_SEND intent typed image/png. It carries the file as EXTRA_STREAM,
            // plus the message and subject as text extras.
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);

            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), messageTxt);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subjectTxt);
            intentObject.Call<AndroidJavaObject>("setType", "image/png");

            AndroidJavaClass classPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = classPlayer.GetStatic<AndroidJavaObject>("currentActivity");
     
            // Starting the intent from the current Unity activity lets the system offer the apps
            // that accept it.
            activity.Call("startActivity", intentObject);
        }
    }

}
