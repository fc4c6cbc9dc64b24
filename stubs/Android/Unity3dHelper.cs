// Stands in for the promotion plugin's Java class com.telbetor.promotion.Unity3d.Unity3dHelper: the promotion is logged.
using UnityEngine;

namespace JavaStandIns
{
    internal class Unity3dHelper
    {
        public static void showPromotion()
        {
            Debug.Log("Unity3dHelper.showPromotion: shows the publisher's cross-promotion popup");
        }
    }
}
