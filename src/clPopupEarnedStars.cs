using UnityEngine;

public class clPopupEarnedStars : clPopup
{



    public const int cSTATE_ENTER_GIFT = 0;
    public const int cSTATE_WAIT_PLAYER_TAP_TO_POP = 1;
    public const int cSTATE_WAIT_REWARD_AMOUNT_EVENT = 2;
    public const int cSTATE_WAIT_SCALE_AMOUNT = 3;
    public const int cSTATE_WAIT_PLAYER_DECISION = 4;
    public const int cSTATE_PLAYER_WATCHED_VIDEO = 5;
    public const int cSTATE_EVALUATE_ANOTHER_GIFT = 111;
    public const int cSTATE_WAIT_PLAYER_CLOSES = 333;

    public static bool allowOneMoreWithVideoReward = true;  // flag is active when the user must see a video to get one more reward


    public const string cANIM_GIFT_IDLE = "GiftAnimation_Idle";
    public const string cANIM_GIFT_POP = "GiftAnimation_Pop";
    
    public const string cANIM_AMOUNT_IDLE = "GiftAmountAnimation_Idle";
    public const string cANIM_AMOUNT_DROP = "GiftAmountAnimation_Down";

    public const int cREWARD_TYPE_GEMS = 0;
    public const int cREWARD_TYPE_JUMP_POINTS = 1;



    [Header("Position Components")]
    public clMenuPositionComponent pivotBtnClose;
    public clMenuPositionComponent pivotBtnOneMoreGift;
    public clMenuPositionComponent pivotGift;

    [Header("Texts")]
    public TextMesh amountText;
    public TextMesh txtBtnOneMoreGift;
    public TextMesh txtYouGot;

    [Header("Button Components")]
    public clMenuTouchComponent buttonA;
    public clMenuTouchComponent buttonOneMoreGift;
    public clMenuTouchComponent buttonPopGift;

    [Header("Scaler Components")]
    public clMenuScaler scAmount;

    [Header("Currency Icons")]
    public GameObject icoCurrencyGems;
    public GameObject icoCurrencyJumpPoints;

    [Header("Fader Components")]
    public clMenuColorFader faderYouGot;

    [Header("Gift Animator")]
    public Animator giftAnimator;
    public Animator amountAnimator;

    [Header("Event Recievers")]
    public clPopupEarnedStartEventReciever giftEventReceiver;

    [Header("Particles")]
    public GameObject parGiftGlitter;

    [Header("Status")]
    public int currentState;
    public static int rewardAmount;
    public static int rewardType;

    private float elapsedTime;
    private int videoRewardWaitPopup_ID;
    
    // Use this for initialization
	void Start ()
    {
	    if (pivot == null)
	    {
	        Debug.Log("ERROR: Null components found on popup: " + gameObject.name);
	    }

        
        amountText.text = rewardAmount.ToString();
        txtYouGot.text = clLocStrings.cLST_POPUP_MSG_YOU_EARNED[clGameData.pLocalization.pLanguageIdx];
        txtYouGot.transform.localScale = clLocStrings.cLVEC_LST_POPUP_MSG_YOU_EARNED[clGameData.pLocalization.pLanguageIdx];
        txtBtnOneMoreGift.text = clLocStrings.cLST_POPUP_MSG_BTN_ONE_MORE_GIFT[clGameData.pLocalization.pLanguageIdx];

        // subscribe for relevant notifications
        clNotificationCenter.AddObserver(this, "NTF_POPUP_EARNED_COINS_ONE_MORE_GIFT");
        clNotificationCenter.AddObserver(this, "BTN_POPUP_EARNED_TAP_TO_POP");
        clNotificationCenter.AddObserver(this, "NTF_POPUP_EARNED_INCENTIVISED_REWARD_COMPLETE");
        clNotificationCenter.AddObserver(this, "NTF_POPUP_EARNED_INCENTIVISED_VIDEO_AVAILABLE");
        clNotificationCenter.AddObserver(this, "NTF_POPUP_EARNED_INCENTIVISED_VIDEO_FAILED");

        //disable closeing buttons
        buttonOneMoreGift.SetInputEnabled(false);
        buttonA.SetInputEnabled(false);
        buttonPopGift.SetInputEnabled(true);

        // snap the lower buttons to a hidden position
        pivotBtnOneMoreGift.SnapToHiddenPosition();
        pivotBtnClose.SnapToHiddenPosition();

        // Setpup the amount to be scaled out
        scAmount.SetScaledOut();

        // setup currency icon
        icoCurrencyGems.SetActive(rewardType == cREWARD_TYPE_GEMS);
        icoCurrencyJumpPoints.SetActive(rewardType == cREWARD_TYPE_JUMP_POINTS);

        // setup the text to be scaled out
        faderYouGot.SetFadedOut();

        // reset the escalator
        elapsedTime = 0.0f;

        // Play the gift in the idle mode
        giftAnimator.Play(cANIM_GIFT_IDLE, 0);

        // Play the gift amount in the idle mode
        amountAnimator.Play(cANIM_AMOUNT_IDLE, 0);

        // activate the glitter particle
        parGiftGlitter.SetActive(true);

        // setup the state to start the escalator
        currentState = cSTATE_WAIT_PLAYER_TAP_TO_POP;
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

    public override void WillCleanup()
    {
        base.WillCleanup();
        // unsubscribe from the notification central
        clNotificationCenter.RemoveObserver(this, "NTF_POPUP_EARNED_COINS_ONE_MORE_GIFT");
        clNotificationCenter.RemoveObserver(this, "BTN_POPUP_EARNED_TAP_TO_POP");
        clNotificationCenter.RemoveObserver(this, "NTF_POPUP_EARNED_INCENTIVISED_REWARD_COMPLETE");
        clNotificationCenter.RemoveObserver(this, "NTF_POPUP_EARNED_INCENTIVISED_VIDEO_AVAILABLE");
        clNotificationCenter.RemoveObserver(this, "NTF_POPUP_EARNED_INCENTIVISED_VIDEO_FAILED");
    }

    public void BTN_POPUP_EARNED_TAP_TO_POP()
    {

        if (currentState == cSTATE_WAIT_PLAYER_TAP_TO_POP)
        {
            // disable the glitter particle
            parGiftGlitter.SetActive(false);

            // diable the tap to pop input
            buttonPopGift.SetInputEnabled(false);

            // reset the escalator
            elapsedTime = 0.0f;

            // Pop the gift box
            giftAnimator.Play(cANIM_GIFT_POP, 0);

            // play the gift open fx
            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_GIFT_POP);

            // play the gift rewad fx
            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_CURRENCY_INC_LOOP);

            // Move to the wait for events state
            currentState = cSTATE_WAIT_REWARD_AMOUNT_EVENT;

            clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_COLLECT_A_GIFT, 1, null);
        }
        else
        {
            Debug.Log("ERROR: Unexpected state");
        }
    }

    // Update is called once per frame
	void Update ()
    {
	    switch (currentState)
	    {

            case cSTATE_ENTER_GIFT:

                // wait for the gift to enter the scene
                elapsedTime += Time.deltaTime;
                if (elapsedTime > 0.8f)
                {
                    // reset the escalator
                    elapsedTime = 0.0f;

                    // enable the input in the lower buttons
                    buttonA.SetInputEnabled(true);
                    buttonOneMoreGift.SetInputEnabled(true);

                    // request the lower buttons appears
                    pivotBtnClose.SpringToShowingPosition();
                    pivotBtnOneMoreGift.SpringToShowingPosition();

                    // Play the gift amount in the idle mode
                    amountAnimator.Play(cANIM_AMOUNT_IDLE, 0);

                    // setup the text to be faded out
                    faderYouGot.SetFadedOut();

                    // clamp the gift events
                    giftEventReceiver.ResetEvents();

                    // play the sfx for enable the buttons
                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_MENU_PING);

                    // Move to the wait for the player decision state
                    currentState = cSTATE_WAIT_PLAYER_DECISION;
                }
                break;

            case cSTATE_WAIT_PLAYER_TAP_TO_POP:
                break;

            case cSTATE_WAIT_REWARD_AMOUNT_EVENT:

                // spawn the confeti particle
	            if (giftEventReceiver.confetiEvent)
	            {
                    giftEventReceiver.confetiEvent = false;
                    
                    mFireParticle("GiftConfeti", pivotGift.transform.position, false);

                    // play the gift rewad fx
                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_CURRENCY_INC_LOOP);
	            }

                // wait for the even or timeout to show the reward amount
                bool canMoveToNextState = false;
                if (giftEventReceiver.showAmountEvent)
                {
                    canMoveToNextState = true;
                }
                else
                {
                    elapsedTime += Time.deltaTime;
                    if (elapsedTime > 2.0f)
                    {
                        canMoveToNextState = true;
                    }
                }

                if (canMoveToNextState)
                {
                    // clamp the gift amount event
                    giftEventReceiver.ResetEvents();

                    // Scale IN the amount
                    scAmount.ScaleIn();

                    // reset the escalator
                    elapsedTime = 0.0f;

                    // move to the state after this
                    currentState = cSTATE_WAIT_SCALE_AMOUNT;
                }
	            break;

            case cSTATE_WAIT_SCALE_AMOUNT:

                // wait before closing the popup with the close animation
                elapsedTime += Time.deltaTime;
	            if (elapsedTime > 1.5f)
                {
                    // play the sfx for enable the buttons
                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_MENU_PING);

                    // Scale OUT the amount with property animator
                    amountAnimator.Play(cANIM_AMOUNT_DROP, 0);

                    // fade in the you got stars
                    faderYouGot.FadeIn();

                    // reset the escalator
                    elapsedTime = 0.0f;

                    // Move to the wait for events state
                    currentState = cSTATE_EVALUATE_ANOTHER_GIFT;
                }

                break;

            case cSTATE_EVALUATE_ANOTHER_GIFT:

                // wait before closing the popup with the close animation
                elapsedTime += Time.deltaTime;
                if (elapsedTime > 1.0f)
                {
                    // reset the escalator
                    elapsedTime = 0.0f;

                    // check is the popup has to present another giftw with video reward
                    if (allowOneMoreWithVideoReward == false)
                    {
                        // play the sfx for enable the buttons
                        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_MENU_PING);

                        // request the lower buttons appears
                        pivotBtnClose.SpringToShowingPosition();

                        // enable the input in the close button
                        buttonA.SetInputEnabled(true);

                        // Move to the wait for events state
                        currentState = cSTATE_WAIT_PLAYER_CLOSES;
                    }
                    else
                    {
                        // Play the gift in the idle mode
                        giftAnimator.Play(cANIM_GIFT_IDLE, 0);

                        // Scale Out the Amount
                        scAmount.ScaleOut();

                        // snap the gift to a invalid position
                        pivotGift.SnapToHiddenPosition();

                        // Spring the gift into the scene
                        pivotGift.SpringToShowingPosition(0.5f);

                        // Move th the initial state
                        currentState = cSTATE_ENTER_GIFT;
                    }
                }
	            break;
            case cSTATE_PLAYER_WATCHED_VIDEO:

                // only one extra gift with video reward is allowed
                allowOneMoreWithVideoReward = false;

                // re-activate the glitter particle
                parGiftGlitter.SetActive(true);
                
                // add the reward
                if (rewardType == cREWARD_TYPE_GEMS)
                {
                    clGameRefs.pProfileManager.mAddShopTokens(rewardAmount);
                }
                else
                {
                    clGameRefs.pProfileManager.mAddShopJumpPoints(rewardAmount);
                }
                
                // save the amount
                clGameRefs.pProfileManager.mSaveData();

                // enable the input in the tap to pop button
                buttonPopGift.SetInputEnabled(true);

                // Move th the initial state
                currentState = cSTATE_WAIT_PLAYER_TAP_TO_POP;
                break;

            case cSTATE_WAIT_PLAYER_DECISION:
                break;
            case cSTATE_WAIT_PLAYER_CLOSES:
                break;
	    }
	}

    public void KillVideoRewardPopup()
    {
        clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp(videoRewardWaitPopup_ID);
    }

    public void NTF_POPUP_EARNED_COINS_ONE_MORE_GIFT()
    {
        //check for Internet
        if (clSubMain.VerifyInternetWithFeedbackPopup() == false)
        {
            return;
        }

        videoRewardWaitPopup_ID = clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons(clPopupManager.POPUP_ID_NO_BUTTONS_SPINNER, clLocStrings.cLST_POPUP_TITLE_FREE_STARS[clGameData.pLocalization.pLanguageIdx],clLocStrings.cLST_POPUP_MSG_PLEASE_WAIT[clGameData.pLocalization.pLanguageIdx],string.Empty,false);

        pivotBtnOneMoreGift.SnapToHiddenPosition();
        pivotBtnClose.SnapToHiddenPosition();

        clGameRefs.pAdManager.mRequestVideo("NTF_POPUP_EARNED_INCENTIVISED_VIDEO_AVAILABLE", "NTF_POPUP_EARNED_INCENTIVISED_REWARD_COMPLETE", "NTF_POPUP_EARNED_INCENTIVISED_VIDEO_FAILED");
    }

    public void NTF_POPUP_EARNED_INCENTIVISED_VIDEO_AVAILABLE()
    {
        KillVideoRewardPopup();
        if (clGameRefs.pAdManager.mIsVideoLoaded())
        {
            clGameRefs.pAdManager.mShowVideo();
        }
        else
        {
            pivotBtnOneMoreGift.SnapToShowingPosition();
            pivotBtnClose.SnapToShowingPosition();
            clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_OK_A, clLocStrings.cLST_POPUP_TITLE_OOPS[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx],string.Empty, true);
        }

    }


    public void NTF_POPUP_EARNED_INCENTIVISED_VIDEO_FAILED()
    {
        pivotBtnOneMoreGift.SnapToShowingPosition();
        pivotBtnClose.SnapToShowingPosition();
        KillVideoRewardPopup();
        clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_OK_A, clLocStrings.cLST_POPUP_TITLE_OOPS[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], string.Empty, true);
    }

    public void NTF_POPUP_EARNED_INCENTIVISED_REWARD_COMPLETE()
    {
        // Move to the state where the video reward is granted
        currentState = cSTATE_PLAYER_WATCHED_VIDEO;
    }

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

}
