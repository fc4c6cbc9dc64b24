/*
 * Every getter here returns a constant without querying the device: scale 2, network available,
 * empty country, language, SKU and Game Center strings, zero free memory, and no Facebook or
 * Twitter app. Every void method, including the ref overload of mGetProductSKU, does nothing.
 */
using UnityEngine;

public class clIOSTools{

	//
	// PUBLIC METHODS
	//
	public static float mGetDisplayScaleFactor() {
		// Callers always get 2, whatever the actual screen.
		float res = 2f;

		return res;
	}

	public static bool mGetNetworkAvailability() {
		bool res = true;

		return res;
	}

	public static string mGetCountryCode() {
		string res = string.Empty;

		return res;
	}

	public static string mGetLanguageCode() {
		string res = string.Empty;

		return res;
	}

	public static int mGetFreeMemory() {
		int res = 0;

		return res;
	}

	public static void mGetProductSKU(string aProduct, ref string aSKU) {
	}

	public static string mGetProductSKU(string aProduct) {
		string res = string.Empty;

		return res;
	}

	public static string mGetGameCenterID(string aID) {
		string res = string.Empty;

		return res;
	}

	public static void mCallFacebook() {
	}

	public static void mCallInstagram() {
	}

	public static void mAddNotification(string aTitle, string aBody, string aCancelLabel, string aFirstLabel, string aSecondLabel){
	}

	public static void mShareMedia(string text, string theUrl) {
		// Forwards with a null texture, so both overloads end in the same empty body.
		mShareMedia (text, theUrl, null);
	}

	public static void mShareMedia(string text, string theUrl, Texture2D texture) {
	}

	public static void mInAppRateSystem() {
	}

	public static bool mHasAppFacebook() {
		bool res = false;

		return res;
	}

	public static bool mHasAppTwitter() {
		bool res = false;

		return res;
	}
}
