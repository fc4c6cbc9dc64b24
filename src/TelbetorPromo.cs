/*
 * Shows the publisher's cross-promotion popup once per run. The static counter lets only the first
 * request through, and the Android helper calls a static method on a Java plugin class.
 */
using UnityEngine;

public class TelbetorPromo
{
    private static int showCount = 0;

    public static void RequestTelbetorPromo()
    {
        if (showCount != 0)
            return;
        showCount++;

        TelbetorPromotionAndroid.Show();
    }
}

class TelbetorPromotionAndroid
{
    public static void Show()
    {
        // The using block disposes the Java class reference after the call.
        using (var pluginClass = new AndroidJavaClass("com.telbetor.promotion.Unity3d.Unity3dHelper"))
        {
            pluginClass.CallStatic("showPromotion");
        }
    }
}
