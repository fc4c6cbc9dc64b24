using UnityEngine;

public class clPopupFunnyUnlock : clPopup
{

    
    public static int BallToBeUnlockedIndex = -1;

    private float elapsedTime;

    #region fb_share
    [Header("Pivots")]
    public clMenuPositionComponent pivotLeft;
    public clMenuPositionComponent pivotRight;

    [Header("Particles")]
    public Transform confetiPivot;
    #endregion
    #region visual_components

    [Header("Text")]
    public TextMesh txtCaption;
    public TextMesh txtShare;

    [Header("Components")]
    public clMenuTouchComponent buttonA;

    [Header("Renderers")]
    public GameObject ball;
    public SpriteRenderer buttonSprite;

    [Header("Buttons")]
    public GameObject[] buttonsToActivate;


    #endregion
    
    // Use this for initialization
	void Start ()
	{
        if (pivot == null)
        {
            Debug.Log("ERROR: Null components found on popup: " + gameObject.name);
        }

        // play the funny sound
        clGameRefs.pSoundManager.mStopMusic();
        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_UNLOCK_PLAYER);

        // retrieve the ball to be unlocked and assign the appropriate material
        ball.GetComponent<Renderer>().material = clThemeManager.GetInstance().playerMaterials[BallToBeUnlockedIndex];

        // Disable buttons at first
        foreach (GameObject goButton in buttonsToActivate)
	    {
	        goButton.SetActive(false);
	    }

        // setup the elapsed time for counting for the OK button reveal
	    elapsedTime = 0.0f;

        // setup the text
	    txtCaption.text = clLocStrings.cLST_POPUP_NEW_BALL_UNLOCKED[clGameData.pLocalization.pLanguageIdx];
	    txtCaption.transform.localScale = clLocStrings.cLVEC_LST_POPUP_NEW_BALL_UNLOCKED[clGameData.pLocalization.pLanguageIdx];
	    txtShare.text = clLocStrings.cLST_POPUP_NEW_BALL_UNLOCKED_SHARE_BTN[clGameData.pLocalization.pLanguageIdx];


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

    private void Awake()
    {
        // subscribe for the notifications
        clNotificationCenter.AddObserver(this, "NTF_UNLOCK_CHAR_SHARE");
        clNotificationCenter.AddObserver(this, "NTF_UNLOCK_POPUP_SHARE_GRAB_DONE");
        
    }

    public override void WillCleanup()
    {
        // clean subscription
        clNotificationCenter.RemoveObserver(this, "NTF_UNLOCK_CHAR_SHARE");
        clNotificationCenter.RemoveObserver(this, "NTF_UNLOCK_POPUP_SHARE_GRAB_DONE");

        // Play music menu again
        clSubGameOver.PlayMusicMenu();
    }

    // Update is called once per frame
	public void Update ()
	{
	    if (elapsedTime < 0.0f)
	    {
	        return;
	    }

        // wait for the confeti to unlock
        elapsedTime += Time.deltaTime;
        if (elapsedTime > 1.0f)
        {
            pivotLeft.SpringToShowingPosition();
            pivotRight.SpringToShowingPosition();
            mFireParticle("UnlockConfeti", confetiPivot.position, false);
            Enable_Ok_Btn();

            // ensure its called only once
            elapsedTime = -1.0f;
        }
	} 

    public void Enable_Ok_Btn()
    {
        foreach (GameObject goButton in buttonsToActivate)
        {
            goButton.SetActive(true);
        }
    }

    #region fb_share
    public void NTF_UNLOCK_CHAR_SHARE()
    {
        clShareBuffer.instance.SetupPivot_CharacterShare(BallToBeUnlockedIndex);
        clShareBuffer.instance.RequestGrabScreen(false, "NTF_UNLOCK_POPUP_SHARE_GRAB_DONE");
    }

    public void NTF_UNLOCK_POPUP_SHARE_GRAB_DONE()
    {
        if (clShareBuffer.instance.canShareImage)
        {
            Texture2D tex = clShareBuffer.instance.shareImage;
            string text = clLocStrings.cLST_SHARE_CHECK_MY_UNLOCK[clGameData.pLocalization.pLanguageIdx];
            clMenuManager.shareIntent = clMenuManager.cSHARE_INTENT_CHARACTER;
            clAndroidTools.ShareScreenshot(tex, text, string.Empty);
            clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_SHARE_CHAR, 1, null);
        }
        else
        {
            clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_OK_A, clLocStrings.cLST_POPUP_TITLE_OOPS[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx],string.Empty,true);
        }
    }

    #endregion
    #region particles

    //Fires a particle with the requested name at the given position
    //The particle must be located in the Resources/Particles folder
    protected void mFireParticle(string aParticle, Vector3 aPosition, bool aLocal)
    {
        const bool local = true;

        if (aParticle.Length > 0)
        {
            string particleResourcePath = "Particles/PAR_" + aParticle;
            GameObject source = Instantiate(Resources.Load(particleResourcePath)) as GameObject;

            if (source != null)
            {
                source.name = aParticle;

                if (!aLocal)
                {
                    source.transform.position = aPosition;
                }
                else if (aLocal == local)
                {
                    source.transform.localPosition = aPosition;
                }
            }

        }
    }

    #endregion
}
