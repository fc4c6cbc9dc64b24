using UnityEngine;

public class clPopupJumpPoints : clPopup {

    public static int targetProductID = -1;

    #region visual_components

    [Header("Texts")]
    public TextMesh txtPointsVal;
    public TextMesh txtPointsDesc;
    public TextMesh txtPointsInstructions;
    
    [Header("Components")]
    public clMenuTouchComponent buttonA;

    #endregion

    // Use this for initialization
	void Start () 
    {
	    if (pivot == null)
	    {
	        Debug.Log("ERROR: Null components found on popup: " + gameObject.name);
	    }

        int pointsLeft = clSubShop.cProductMetaData[targetProductID].cost - clGameRefs.pProfileManager.mGetShopJumpPoints();
        txtPointsVal.text = clAuxFunctions.mGetNumberInKiloFormat(pointsLeft);
        txtPointsDesc.text = clLocStrings.cLST_POPUP_MSG_JUMP_POINTS_LEFT_TO_UNLOCK[clGameData.pLocalization.pLanguageIdx];
        txtPointsInstructions.text = clLocStrings.cLST_POPUP_MSG_JUMP_OBSTACLES_TO_EARN_POINTS[clGameData.pLocalization.pLanguageIdx];

	}

    public override void SetCaption(string captionString)
    {
        // Don't need to implement this method, its not used
    }

    public override void SetMessage(string textString)
    {
        // Don't need to implement this method, its not used
    }

    public override void SetButtonAText(string textString)
    {
        // Don't need to implement this method, its not used
    }

    public override void SetButtonANotification(string notificationName)
    {
        // setup the button with its notification
        buttonA.touchUpNotification = notificationName;
        buttonA.touchNotificationHash = this.popupID.ToString();
    }
}
