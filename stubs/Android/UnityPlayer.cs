// Stands in for the Java classes com.unity3d.player.UnityPlayer and its currentActivity: startActivity logs the intent.
using UnityEngine;

namespace JavaStandIns
{
    internal class UnityPlayer
    {
        public static readonly Activity currentActivity = new Activity();
    }

    internal class Activity
    {
        public void startActivity(Intent intent)
        {
            Debug.Log("Activity.startActivity: " + intent);
        }
    }
}
