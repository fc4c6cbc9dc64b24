/*
 * Static helpers shared by the rest of the game. They cover platform paths and checks, vector
 * angle math, raycasts, number and text formatting, a countdown to midnight, a network probe,
 * layer assignment, pixel-level texture merging and price-string parsing. None of them holds
 * state, so they can be called in any order. The texture helpers change the background texture
 * they are given and return that same instance.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class clAuxFunctions
{
    //Application save path.
    public static string mGetApplicationSavePath()
    {
        // The Windows editor's dataPath is the project's Assets folder, so cutting at the last
        // slash gives the project folder with a trailing slash. The Windows player and any
        // unlisted platform keep dataPath as it is, with no trailing slash. iOS and Android use
        // persistentDataPath plus a slash.
        string vResult = Application.dataPath;
        switch(Application.platform)
        {
            case RuntimePlatform.WindowsEditor:
                vResult = vResult.Substring(0,vResult.LastIndexOf("/")) + "/";
                break;

            case RuntimePlatform.WindowsPlayer:
                break;

            case RuntimePlatform.IPhonePlayer:
                vResult = Application.persistentDataPath + "/";
                break;

            case RuntimePlatform.Android:
                vResult = Application.persistentDataPath + "/";
                break;
        }
        
        return vResult;
    }

    public static bool mIsMobile()
    {
        // The editor always counts as not mobile, even when the build target is iOS or Android.
        if(Application.isEditor)
        {
            return false;
        }
        switch(Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
                return true;
            default:
            break;
        }
        return false;
    }

    public static bool mIsApproximately(float aValueA, float aValueB, float aTolerance)
    {
        // The comparison is strict, so a difference exactly equal to aTolerance is not
        // approximate, and a tolerance of zero never matches.
        return Mathf.Abs(aValueA - aValueB) < aTolerance;
    }

    //Calculate the relative angle about a axe around
    public static float mAngleSigned(Vector3 v1, Vector3 v2, Vector3 n)
    {
        // Returns the angle from v1 to v2 in degrees, in the range -180 to 180. It is positive
        // when v1×v2 points along n. For example, v1 = forward, v2 = right and n = up gives a
        // cross product of (0,1,0), so Atan2(1, 0) = 90.
        return Mathf.Atan2(
            Vector3.Dot(n, Vector3.Cross(v1, v2)),
            Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;
    }


    //quick and dirty vector2 for unity quaternion
    //get 'compass bearing' 
    public static float mGetSignedAngleOn2DPlane(Quaternion aRotationA, Quaternion aRotationB)
    {
        // Each rotation's forward vector is turned into a heading on the XZ plane: 0 along +Z and
        // 90 along +X. DeltaAngle returns the shortest signed difference. For headings -10 and 10
        // the result is 20.
        Vector3 vVectorA = aRotationA * Vector3.forward;
        Vector3 vVectorB = aRotationB * Vector3.forward;
        float vAngleA = Mathf.Atan2(vVectorA.x, vVectorA.z) * Mathf.Rad2Deg;
        float vAngleB = Mathf.Atan2(vVectorB.x, vVectorB.z) * Mathf.Rad2Deg;
        return Mathf.DeltaAngle(vAngleA, vAngleB);
    }

    public static bool mRaycast(Vector3 aPosition, float aDistance, Vector3 aDirection, int aLayerMask, bool aDraw)
    {
        Ray vRay = new Ray(aPosition, aDirection);
        if(aDraw)
        {
            // Unity's Ray normalises the direction, so the debug line is drawn exactly aDistance
            // long and is visible only in the Scene view.
            Debug.DrawRay(vRay.origin, vRay.direction*aDistance, Color.red);
        }
        
        // The result only reports whether any collider on aLayerMask lies within aDistance; no hit
        // information is returned.
        if (Physics.Raycast(vRay, aDistance, aLayerMask))
        {
            return true;
        }
        return false;

    }

    public static void mSetTextureOnSpriteRenderer(Texture2D tex, SpriteRenderer spRenderer) {
		// A fresh property block overrides _MainTex for this renderer only, leaving the shared
		// material untouched, and replaces any block values set on it before.
		MaterialPropertyBlock props = new MaterialPropertyBlock();
		props.SetTexture("_MainTex", tex);
		spRenderer.SetPropertyBlock(props);
	}
	
	public static string mFormatValue(int aValue)
	{
		// N0 adds group separators and no decimals, so 1234567 becomes "1,234,567" in an English
		// culture; the separator follows the current culture.
		return aValue.ToString("N0");
	}
	
	public static string mFormatValue(int aValue, int aNumDigits)
	{
		// Each custom format zero-pads to the requested width and groups thousands. For example,
		// 1234 with 6 digits gives "001,234" and 42 with 5 gives "00,042". Any width not listed,
		// or a value wider than the pattern, falls back to plain ToString.
		if(aNumDigits == 7)
		{
			return aValue.ToString("0,000,000");
		}
		if(aNumDigits == 6)
		{
			return aValue.ToString("000,000");
		}
		if(aNumDigits == 5)
		{
			return aValue.ToString("00,000");
		}
		if(aNumDigits == 4)
		{
			return aValue.ToString("0,000");
		}
		if(aNumDigits == 3)
		{
			return aValue.ToString("000");
		}
		if(aNumDigits == 2)
		{
			return aValue.ToString("00");
		}
		
		return aValue.ToString();
	}
	
	public static string mBoxStringAtCharCount(int aCharCount, string aString)
	{
		string vResult = string.Empty;
		// Wraps each input line by breaking after a space once the line holds at least
		// aCharCount-1 characters, unless that space ends the line. With aCharCount 5, "ab cd efgh
		// ij" becomes "ab cd \nefgh \nij\n". Words with no space are never split, and every input
		// line, including the last, ends in a newline.
		string[] vLines = Regex.Split(aString, "\n");
		foreach(string vLine in vLines)
		{
			int vLengthCounter = 0;
			for(int i = 0; i < vLine.Length; i++)
			{
				vResult += vLine[i];
				vLengthCounter++;
				if(vLine[i] == ' ' && vLengthCounter >= (aCharCount-1) && i != vLine.Length-1)
				{
					vLengthCounter = 0;
					vResult += "\n";
				}
			}
			vResult += "\n";
		}
		
		return vResult;
	}
	
	public static string mBoxStringAtCharCountNoReturnAtTheEnd(int aCharCount, string aString)
	{
		string vResult = string.Empty;
		// Wraps in the same way as mBoxStringAtCharCount, but nothing is appended after each input
		// line. The original line breaks disappear and the lines are joined directly.
		string[] vLines = Regex.Split(aString, "\n");
		foreach(string vLine in vLines)
		{
			int vLengthCounter = 0;
			for(int i = 0; i < vLine.Length; i++)
			{
				vResult += vLine[i];
				vLengthCounter++;
				if(vLine[i] == ' ' && vLengthCounter >= (aCharCount-1) && i != vLine.Length-1)
				{
					vLengthCounter = 0;
					vResult += "\n";
				}
			}
		}
		
		return vResult;
	}
	
	public static TimeSpan mAvaliateTime24h(DateTime aStartDate, int aOffset)
	{
		TimeSpan vResult = new TimeSpan(0);
		
        // The current time is aStartDate plus whole seconds since startup minus aOffset. The end
        // is midnight after aStartDate's day. For a 22:00 start and 3600 elapsed seconds, it
        // returns one hour. Once the current time crosses into another day or month, it returns a
        // zero span.
        int vSecs = (int)Time.realtimeSinceStartup - aOffset;
        DateTime vCurrentDate = aStartDate.AddSeconds(vSecs);
        DateTime vEndDate = aStartDate.AddDays(1);
        vEndDate = new DateTime(vEndDate.Year, vEndDate.Month, vEndDate.Day);
		
        if (aStartDate.Month != vCurrentDate.Month) 
		{
			return vResult;
		}
        if (aStartDate.Day != vCurrentDate.Day) 
		{
			return vResult;
		}
		vResult = new TimeSpan(vEndDate.Ticks - vCurrentDate.Ticks);
		
		return vResult;
	}

    public static bool mIsNetworkAvailable()
    {
        try
        {
            // A status code of at least 200 and below 299 counts as available. Any exception, such
            // as no connection or a timeout, returns false. GetResponse blocks the caller until
            // the request completes.
            System.Net.HttpWebRequest vWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create("http://www.google.com");
            using (System.Net.HttpWebResponse vWebResponse = (System.Net.HttpWebResponse)vWebRequest.GetResponse())
            {
                return ((int)vWebResponse.StatusCode >= 200 && (int)vWebResponse.StatusCode < 299);
            }
        }
        catch
        {
            return false;
        }
    }

    public static void mSetLayerRecursively(ref GameObject aGameObject, string aLayerName)
	{
		int vLayerID = LayerMask.NameToLayer(aLayerName);
		// Passing true includes inactive children, and the root's own Transform is in the array,
		// so the whole hierarchy gets the layer.
		Transform[] vTransforms = aGameObject.GetComponentsInChildren<Transform>(true);
		foreach(Transform vTransform in vTransforms)
		{
			vTransform.gameObject.layer = vLayerID;
		}
	}
    
    public static string mGetUniqueIdentifier()
    {
        // Returns the default hyphenated 36-character GUID text.
        return Guid.NewGuid().ToString();
    }
    
    public  static string mReverseString(string aString)
    {
        // Reverses UTF-16 code units one by one.
        char[] vCharArray = aString.ToCharArray();
        Array.Reverse( vCharArray );
        return new string( vCharArray );
    }
    
    public  static float mGetiOSVersion()
    {
        return 0f;
    }
    
    public  static UnityEngine.iOS.DeviceGeneration mGetDeviceGeneration()
    {
        return UnityEngine.iOS.DeviceGeneration.Unknown;
    }

	public static int mGetNumberCount(int aNumber) 
	{
		// Counts decimal digits with nested comparisons instead of a loop. For example, 12345
		// passes the first check, fails <100, <1000 and <10000, and returns 5. int.MaxValue gives
		// 10. Any negative number returns 1.
		if ( aNumber < 100000 ) 
		{
			if ( aNumber < 100 )
			{
				if ( aNumber < 10 )
					return 1;
				return 2;
			}
			
			if ( aNumber < 1000 )
				return 3;

			if ( aNumber < 10000 )
				return 4;
				
			return 5;
		}
		
		if ( aNumber < 10000000 )
		{
			if ( aNumber < 1000000 )
				return 6;

			return 7;
		}
		
		if ( aNumber < 100000000 )
				return 8;

		if ( aNumber < 1000000000 )
			return 9;
		
		return 10;
	}
	
	//http://forum.unity3d.com/threads/49830-Abbreviate-number-format
	public static string mGetNumberInKiloFormat( int n )
	{
		// Values under 1000 are returned unchanged. Larger ones are divided by 1000 with at most
		// two decimals, so 1500 gives "1.5k", 1000 gives "1k" and 123456 gives "123.46k".
		return n < 1000 ? n.ToString() : (n / 1000f).ToString("##.##") + "k";
	}

	
	//http://forum.unity3d.com/threads/38595-Texture-Resizing-%28mipmap%29?p=259407#post259407
	//merge image scripts
	public static Texture2D mAddWatermark(Texture2D background, Texture2D watermark)
	{
		// The watermark's top-left corner sits at the background's top-left, because texture rows
		// count up from the bottom. Both textures must be readable for GetPixel and SetPixel. The
		// watermark's alpha is the blend weight: 0 keeps the background and 1 replaces it.
		int startX = 0;//Here you can change where you want you watermark to be placed on the background (X axis).
		int startY = background.height - watermark.height;//Here you can change where you want you watermark to be placed on the background (Y axis).
		
		for (int x = startX; x < background.width; x++) {
			
			for (int y = startY; y < background.height; y++) {
				
				Color bgColor = background .GetPixel(x, y);
				Color wmColor = watermark .GetPixel(x - startX, y - startY);
				
				Color final_color = Color.Lerp(bgColor, wmColor, wmColor.a / 1.0f);
				
				background.SetPixel(x, y, final_color);
			}
		}
		
		background.Apply();
		return background;
	}
	
	//http://forum.unity3d.com/threads/38595-Texture-Resizing-%28mipmap%29?p=313267#post313267
	public static Texture2D mAddWatermarkEx(Texture2D background, Texture2D watermark, Rect watermarkRect, Vector2 backgroundLeftTop, bool precise)
	{
		// Copies the watermarkRect region of the watermark to backgroundLeftTop on the background.
		// Pure white pixels (r, g and b all 1) are skipped and act as transparent. When precise is
		// true, pixels are alpha-blended; otherwise they overwrite the background. Apply uploads
		// all pixel changes at once at the end.
		int vstartX = (int)backgroundLeftTop.x;//Here you can change where you want you watermark to be placed on the background (X axis).
		int vstartY = (int)backgroundLeftTop.y;//Here you can change where you want you watermark to be placed on the background (Y axis).
		int vWatermarkW= (int)watermarkRect.width;
		int vWatermarkH = (int)watermarkRect.height;
		int vWatermarkX = (int)watermarkRect.x;
		int vWatermarkY = (int)watermarkRect.y;
		for (int x = 0; x < vWatermarkW; x++) 
		{
			for (int y = 0; y < vWatermarkH; y++) 
			{
				Color vWmColor = watermark.GetPixel(vWatermarkX + x, vWatermarkY + y);
				
				if(vWmColor.r == 1.0f && vWmColor.g == 1.0f && vWmColor.b == 1.0f)
				{
					continue;
				}
				
				if(precise)
				{
					Color bgColor = background.GetPixel(vstartX + x, vstartY + y);
					
					Color final_color = Color.Lerp(bgColor, vWmColor, vWmColor.a / 1.0f);
					
					background.SetPixel(vstartX + x, vstartY + y, final_color);
				}
				else
				{
					background.SetPixel(vstartX + x, vstartY + y, vWmColor);
				}
			}
		}
		
		background.Apply();
		return background;
	}
	
	public static string mGetCurrencyValueFromPrice(string aValue)
	{
		Regex vPriceRegex = new Regex(@"[.\d,]+");
		// Returns the first run of digits, dots and commas, so "$1,299.99" gives "1,299.99". It
		// returns an empty string when nothing matches.
		return vPriceRegex.Match(aValue).Value;
	}
	
	public static string mGetCurrencySymbolFromPrice(string aValue)
	{
		// \p{Sc} matches one Unicode currency-symbol character. The first one found is returned,
		// or an empty string if there is none.
		Regex vPriceRegex = new Regex(@"\p{Sc}");
		return vPriceRegex.Match(aValue).Value;
	}
	public static double mGetNumericStringToDouble (string aValue)
	{
		double vResult = 0;
		// On a failed parse TryParse sets vResult to 0, so unparsable text yields 0. Parsing uses
		// the current culture.
		double.TryParse (aValue, out vResult);
		return vResult;
	}
}
