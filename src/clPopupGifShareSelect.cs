using UnityEngine;

public class clPopupGifShareSelect : clPopup
{

    public static int rewardAmount;


    [Header("Texts")]
    public TextMesh txtAmount;
    public TextMesh txtMessageRewarded;
    public TextMesh txtMessageSimple;

    [Header("Share type Pivots")]
    public GameObject pivotRewardedShare;
    public GameObject pivotSimpleShare;

    [Header("Button TouchComponents")]
    public clMenuTouchComponent buttonA;
    public clMenuTouchComponent buttonB;
    public clMenuTouchComponent buttonC;

    [Header("Button Sprites")]
    public SpriteRenderer srFacebookBtn;
    public SpriteRenderer srTwitterBtn;

    [Header("Color")]
    public Color32 colorDisabledBtn;

    // Use this for initialization
    void Start()
    {
        if (pivot == null)
        {
            Debug.Log("ERROR: Null components found on popup: " + gameObject.name);
        }

        if (rewardAmount == -1)
        {
            // deactivate the rewaded pivot
            pivotSimpleShare.SetActive(true);
            pivotRewardedShare.SetActive(false);
            txtMessageSimple.text = clLocStrings.cLST_CARD_SHARE_GIF_SELECT_POPUP_SHARE_ON[clGameData.pLocalization.pLanguageIdx];
        }
        else
        {
            pivotSimpleShare.SetActive(false);
            pivotRewardedShare.SetActive(true);
            txtMessageRewarded.text = clLocStrings.cLST_CARD_SHARE_GIF_SELECT_POPUP_SHARE_AND_EARN[clGameData.pLocalization.pLanguageIdx];
            txtAmount.text = "+" + rewardAmount;
        }

        // Disable the buttons if the apps are not installed
        if (clIOSTools.mHasAppFacebook() == false)
        {
            srFacebookBtn.color = colorDisabledBtn;
            buttonA.SetInputEnabled(false);
        }

        if (clIOSTools.mHasAppTwitter() == false)
        {
            srTwitterBtn.color = colorDisabledBtn;
            buttonB.SetInputEnabled(false);
        }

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

    public override void SetButtonBText(string textString)
    {
        // Don't need to implement this method, its not used
    }

    public override void SetButtonCText(string textString)
    {
        // Don't need to implement this method, its not used
    }

    public override void SetButtonANotification(string notificationName)
    {
        // setup the button with its notification
        buttonA.touchUpNotification = notificationName;
        buttonA.touchNotificationHash = this.popupID.ToString();
    }

    public override void SetButtonBNotification(string notificationName)
    {
        // setup the button with its notification
        buttonB.touchUpNotification = notificationName;
        buttonB.touchNotificationHash = this.popupID.ToString();
    }

    public override void SetButtonCNotification(string notificationName)
    {
        // setup the button with its notification
        buttonC.touchUpNotification = notificationName;
        buttonC.touchNotificationHash = this.popupID.ToString();
    }
}
