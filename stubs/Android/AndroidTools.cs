// Stands in for the Java plugin class com.cyvivel.unityandroidtools.AndroidTools: the device is online, the locale is the machine's.
using System.Globalization;
using UnityEngine;

namespace JavaStandIns
{
    internal class AndroidTools
    {
        public static bool mIsConnected(object activity) { return true; }

        public static string mGetLocaleLanguageCode()
        {
            return CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
        }

        public static string mGetLocaleCountryCode()
        {
            string name = CultureInfo.CurrentCulture.Name;
            int dash = name.LastIndexOf('-');
            return dash < 0 ? string.Empty : name.Substring(dash + 1).ToUpperInvariant();
        }

        public static void mCallFacebookTelbetor(object activity)
        {
            Debug.Log("AndroidTools.mCallFacebookTelbetor: opens the publisher's Facebook page");
        }

        public static void mCallFacebookInstagram(object activity)
        {
            Debug.Log("AndroidTools.mCallFacebookInstagram: opens the publisher's Instagram page");
        }

        public static void mCreateTelbetorInterstitiel(object activity)
        {
            Debug.Log("AndroidTools.mCreateTelbetorInterstitiel: shows the publisher's interstitial");
        }
    }
}
