using UnityEngine;
using System;

public class clMissionInterface : MonoBehaviour 
{
    [HeaderAttribute("Pivots")]
    public clMenuPositionComponent pivotMissions;

    [HeaderAttribute("State pivots")]
    public GameObject stateUnlocked;
    public GameObject stateLocked; 
    public GameObject stateCompleted;

	[Space]
    [HeaderAttribute("Collect Texts")]
	public TextMesh txtCompletedDesc;			// ex: mission completed
	public TextMesh txtCollectMissionDesc;		// ex: target description
	public TextMesh txtBtnCollect; 				// ex: COLLECT

	[HeaderAttribute("Collect Buttons")]
	public GameObject btnCollect;

	[HeaderAttribute("Collect Components")]
	public clMenuTouchComponent tcBtnCollect;
	public clMenuScaler scCollectCheckMark;


	[Space]
    [HeaderAttribute("Locked Texts")]
	public TextMesh txtLockedDesc; 				// ex: locked
	public TextMesh txtLockedCounter; 			// ex: in 05:10
	public TextMesh txtBtnUnlock; 				// ex: UNLOCK

	[HeaderAttribute("Unlock Buttons")]
	public GameObject btnUnlock;

	[HeaderAttribute("Unlock Components")]
	public clMenuTouchComponent tcBtnUnlock;


	[Space]
    [HeaderAttribute("Unlocked Texts")]
	public TextMesh txtMissionID; 				// ex: MISSION 1
	public TextMesh txtMissionDesc; 			// ex: collect 50 gems
	public TextMesh txtMissionStat; 			// ex: 5/50
	public TextMesh txtMissionAmountOvertime;	// ex: 500
	public TextMesh txtMissionAmountSingleRun;	// ex: 500
	public TextMesh txtBtnSkip; 				// ex: SKIP

	[HeaderAttribute("Unlocked Buttons")]
	public GameObject btnSkip;

	[HeaderAttribute("Unlocked Components")]
	public clMenuTouchComponent tcBtnSkip;


	[HeaderAttribute("Nodes")]
	public GameObject nodeOverTime;
	public GameObject nodeSingleRun;


	// property vars
	bool doProcessLockedMissionTimer;
	DateTime lockedMissionTimer;

	bool pivotIsHidden;

	const int cINTENT_UNLOCK = 0;
	const int cINTENT_SKIP = 1;
	int videoRewardIntent;

	int videoRewardWaitPopup_ID;

	//=========================================================================================

	bool doSpringInPivotAfterDelay;
	float springInDelay ;

	bool doRefreshInterfaceOnDelayedSpringIn = true;

	bool doCompletedBleep;

	void Start()
	{
		clMissionSystem.ReloadMissionSlot();
		SetupInterfaceForMissionsystemCurrentState();
	}

	void SetupInterfaceForMissionsystemCurrentState()
	{
		int missionSystemSlotState = clMissionSystem.GetInstance().GetMissionSystemSlotState();

		// setup tex in states
		stateCompleted.SetActive(false);
		stateLocked.SetActive(false);
		stateUnlocked.SetActive(false);

		switch( missionSystemSlotState )
		{
			case clMissionSystem.cMISSION_STATE_COMPLETED: // completed
			{
				int missionID = clMissionSystem.missionSlot.missionID;


				// setup COLLECT MISSION STATE
				txtCompletedDesc.text = clMissionLocStrings.cMSTR_COMPLETED[ clGameData.pLocalization.pLanguageIdx ];

				// view check:
				// reduceText after 25 characters
				string missionDesc = clMissionDefs.missionDefinitions[ missionID ].missionDesc[ clGameData.pLocalization.pLanguageIdx ];	
				if( missionDesc.Length > 25 )
				{
					txtCollectMissionDesc.text = clAuxFunctions.mBoxStringAtCharCountNoReturnAtTheEnd( 25, missionDesc );
				}
				else
				{
					txtCollectMissionDesc.text = missionDesc;
				}


				txtBtnCollect.text = clMissionLocStrings.cMSTR_COLLECT[ clGameData.pLocalization.pLanguageIdx ];

				// setup state
				stateCompleted.SetActive(true);
				tcBtnCollect.SetInputEnabled(true);

				scCollectCheckMark.SetScaledOut();
				doCompletedBleep = true;
				break;
			}
			case clMissionSystem.cMISSION_STATE_LOCKED: // locked
			{
				// setup LOCKED STATE
				txtLockedDesc.text = clMissionLocStrings.cMSTR_LOCKED[ clGameData.pLocalization.pLanguageIdx ];
				txtLockedCounter.text = string.Empty;
				txtBtnUnlock.text = clMissionLocStrings.cMSTR_UNLOCK[ clGameData.pLocalization.pLanguageIdx ];

				txtBtnUnlock.transform.localScale = clMissionLocStrings.cLVEC_MSTR_UNLOCK[ clGameData.pLocalization.pLanguageIdx ];


				// done last: a full unlock round trip can take place in the same frame, and if state is toogled AFTER btn name is set, then 
				// the top row of btns will receive the bottom row btn names
				lockedMissionTimer = clMissionSystem.GetCurrentMissionUnlockTime();

				bool isLockedTimeOver = false;
				if( DateTime.Now.Ticks >= lockedMissionTimer.Ticks )
				{ isLockedTimeOver = true; }

				if( isLockedTimeOver )
				{
					// unlock mission
					doProcessLockedMissionTimer = false;
					clMissionSystem.UnlockCurrentMission();

					// play unlock sound
					clGameRefs.pSoundManager.mPlaySound( clGameDefs.cSOUND_MISSION_COMPLETED );

					// re-setup mission interf based on new state
					SetupInterfaceForMissionsystemCurrentState();
				}
				else
				{
					doProcessLockedMissionTimer = true;
					stateLocked.SetActive(true);
					tcBtnUnlock.SetInputEnabled(true);
				}

				break;
			}
			case clMissionSystem.cMISSION_STATE_UNLOCKED: // unlocked
			{
				int missionID = clMissionSystem.missionSlot.missionID;

				// name
				txtMissionID.text = clMissionLocStrings.cMSTR_MISSION[ clGameData.pLocalization.pLanguageIdx ] + " " + (missionID + 1);


				// reduceDesc to 25 chars (at the end we must have some characters (min 2)
				string missionDesc = clMissionDefs.missionDefinitions[ missionID ].missionDesc[ clGameData.pLocalization.pLanguageIdx ];	
				if( missionDesc.Length > 25 )
				{
					txtMissionDesc.text = clAuxFunctions.mBoxStringAtCharCountNoReturnAtTheEnd( 25, missionDesc );
				}
				else
				{
					txtMissionDesc.text = missionDesc;
				}


				// counter
				if( clMissionDefs.missionDefinitions[ missionID ].overTime )
				{
					txtMissionStat.text = clMissionSystem.GetCurrentMissionProfileExecutedAmount() + "/" + clMissionDefs.missionDefinitions[ missionID ].targetAmount;
					nodeOverTime.SetActive( true );
					nodeSingleRun.SetActive( false );
				}
				else
				{
					txtMissionStat.text = clMissionSystem.missionSlot.bufferValue + "/" + clMissionDefs.missionDefinitions[ missionID ].targetAmount;
					nodeOverTime.SetActive( false );
					nodeSingleRun.SetActive( true );
				}

				// reward
				int rewardAmount = clMissionDefs.missionDefinitions[ missionID ].rewardAmount;
				txtMissionAmountSingleRun.text = txtMissionAmountOvertime.text = rewardAmount.ToString();


				txtBtnSkip.text = clMissionLocStrings.cMSTR_SKIP[ clGameData.pLocalization.pLanguageIdx ];

				// setup state
				stateUnlocked.SetActive(true);
				tcBtnSkip.SetInputEnabled(true);
				break;
			}
		}
	}

	void Update ()
	{
		if( doProcessLockedMissionTimer )
        { ProcessMissionUnlockTimer(); }


        // ================================= ITEM SPRING AFTER DELAY ==================================================
        if( doSpringInPivotAfterDelay )
        {
            springInDelay -= Time.deltaTime;
            if( springInDelay <= 0f )
            {
                springInDelay = 0f;
                doSpringInPivotAfterDelay = false;

				if( doRefreshInterfaceOnDelayedSpringIn )
				{
					doRefreshInterfaceOnDelayedSpringIn = false;
					SetupInterfaceForMissionsystemCurrentState();
				}

                pivotMissions.SpringToShowingPosition( 0f );
                clGameRefs.pSoundManager.mPlaySound( clGameDefs.cSOUND_SMOOTH_MOVE );
            }
        }
		// ================================= ITEM SPRING AFTER DELAY ==================================================

		// bounce check
		if( doCompletedBleep )
		{
			if( pivotMissions.IsNearEnough() )
			{
				doCompletedBleep = false;

				scCollectCheckMark.ScaleIn(false);
				if( !clSubMain.hasDonePingSoundThisInstance )
				{ clGameRefs.pSoundManager.mPlaySound( clGameDefs.cSOUND_MISSION_COMPLETED ); }
			}
		}

	}


	public void SpringIn()
    {
        pivotMissions.SpringToShowingPosition( 0.4f );

        clNotificationCenter.AddObserver( this, "NTF_BTN_MISSION_SKIP" );
        clNotificationCenter.AddObserver( this, "NTF_BTN_MISSION_UNLOCK" );
        clNotificationCenter.AddObserver( this, "NTF_BTN_MISSION_COLLECT" );

		// notifications from my own popups
		clNotificationCenter.AddObserver( this, "NTF_MISSION_INTERFACE_REFRESH_STATUS" );

		// notify for video rewards
		clNotificationCenter.AddObserver( this, "NTF_MISSIONS_INTERFACE_INCENTIVISED_VIDEO_AVAILABLE" );
		clNotificationCenter.AddObserver( this, "NTF_MISSIONS_INTERFACE_INCENTIVISED_REWARD_COMPLETE" );
        clNotificationCenter.AddObserver( this, "NTF_MISSIONS_INTERFACE_INCENTIVISED_VIDEO_FAILED" );
    }


    public void SpringOut()
    {
        pivotMissions.SpringToHiddenPosition( 0f );

        tcBtnCollect.SetInputEnabled(false);
        tcBtnSkip.SetInputEnabled(false);
        tcBtnUnlock.SetInputEnabled(false);

        clNotificationCenter.RemoveObserver( this, "NTF_BTN_MISSION_SKIP" );
        clNotificationCenter.RemoveObserver( this, "NTF_BTN_MISSION_UNLOCK" );
        clNotificationCenter.RemoveObserver( this, "NTF_BTN_MISSION_COLLECT" );

        // notifications from my own popups
        clNotificationCenter.RemoveObserver( this, "NTF_MISSION_INTERFACE_REFRESH_STATUS" );

        // notify for video rewards
        clNotificationCenter.RemoveObserver( this, "NTF_MISSIONS_INTERFACE_INCENTIVISED_VIDEO_AVAILABLE" );
        clNotificationCenter.RemoveObserver( this, "NTF_MISSIONS_INTERFACE_INCENTIVISED_REWARD_COMPLETE" );
        clNotificationCenter.RemoveObserver( this, "NTF_MISSIONS_INTERFACE_INCENTIVISED_VIDEO_FAILED" );
    }


    
    // =============================== NOTIFIES ===============================================

    public void NTF_BTN_MISSION_SKIP()
    {
		// i must hide the pivots but hold the model data, so that the popup reward asker can move the pivots out again
		tcBtnSkip.SetInputEnabled(false);	
		

		// "watch video reward for skip buttons then hide all"
		videoRewardIntent = cINTENT_SKIP;
		StartVideoRewardChain();
	}

	public void NTF_BTN_MISSION_UNLOCK()
    {
        // i must hide the pivots but hold the model data, so that the popup reward asker can move the pivots out again
        tcBtnUnlock.SetInputEnabled(false);

		videoRewardIntent = cINTENT_UNLOCK;
		doProcessLockedMissionTimer = false;

		StartVideoRewardChain();
	}

	public void NTF_BTN_MISSION_COLLECT()
    {
        // i must hide the pivots but hold the model data, so that the popup reward asker can move the pivots out again
        tcBtnCollect.SetInputEnabled(false);

        // collect mission reward
        DeliverCurrentMissionReward();

        // go to next mission and record index changes
        clMissionSystem.GetInstance().MoveToNextMission( true );

        // hide pivot and wait for objectives
        pivotIsHidden = true;
        pivotMissions.SpringToHiddenPosition( 0f );
    }

    void DeliverCurrentMissionReward()
    {
        int missionID = clMissionSystem.missionSlot.missionID;
        int rewardAmount = clMissionDefs.missionDefinitions[ missionID ].rewardAmount;    

        // save reward total
        clPopupEarnedStars.rewardAmount = rewardAmount;
        clPopupEarnedStars.rewardType = clPopupEarnedStars.cREWARD_TYPE_GEMS;
        clPopupEarnedStars.allowOneMoreWithVideoReward = false;

        // deliver reward !!
        clGameRefs.pProfileManager.mAddShopTokens( rewardAmount );
        clGameRefs.pProfileManager.mSaveData();

        // ask users to press ok to colect popups
        clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(
            clPopupManager.POPUP_ID_EARNED_STARS, 
            clLocStrings.cLST_POPUP_TITLE_CONGRATULATIONS[clGameData.pLocalization.pLanguageIdx],
            clLocStrings.cLST_POPUP_MSG_YOU_EARNED[clGameData.pLocalization.pLanguageIdx],  
            clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx],
            "NTF_MISSION_INTERFACE_REFRESH_STATUS",
            true );
    }

    public void ProcessMissionUnlockTimer()
    {
        TimeSpan timeSpan = lockedMissionTimer.Subtract( DateTime.Now );
        if( timeSpan.TotalSeconds < 0.0)
        { SetupInterfaceForMissionsystemCurrentState(); }
        else
        {
			txtLockedCounter.text = clMissionLocStrings.cMSTR_NEXT_MISSION_IN[clGameData.pLocalization.pLanguageIdx] + " " + timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");
        }    
    }

	public void NTF_MISSION_INTERFACE_REFRESH_STATUS()
	{
		// force widget refresh if doing UNLOCK
		SetupInterfaceForMissionsystemCurrentState();

		if( pivotIsHidden )
		{
			pivotMissions.SpringToShowingPosition( 0f );
			pivotIsHidden = false;

			// play new mission sound
			clGameRefs.pSoundManager.mPlaySound( clGameDefs.cSOUND_SMOOTH_MOVE );
		}	
	}
	


    //=========================VIDEO REWARD CHAIN=======================================================

    public void KillVideoRewardPopup()
    {
        clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp( videoRewardWaitPopup_ID, false );
    }

    void StartVideoRewardChain()
    {
		if( clSubMain.VerifyInternetWithFeedbackPopup() == false )
		{
            // fix disabled buttons if not internet found
			if( videoRewardIntent == cINTENT_SKIP )
			{ tcBtnSkip.SetInputEnabled(true); }

			if( videoRewardIntent == cINTENT_UNLOCK )
			{ 
				tcBtnUnlock.SetInputEnabled(true);
				doProcessLockedMissionTimer = true;
			}

            return;
		}

        // spom "please wait video dialog"
        videoRewardWaitPopup_ID = clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons( 
            clPopupManager.POPUP_ID_NO_BUTTONS_SPINNER, 
            clLocStrings.cLST_POPUP_TITLE_FREE_STARS[clGameData.pLocalization.pLanguageIdx], 
            clLocStrings.cLST_POPUP_MSG_PLEASE_WAIT[clGameData.pLocalization.pLanguageIdx],
            string.Empty,
            false,
            0f,
            true );


        // request unity video
        clGameRefs.pAdManager.mRequestVideo( 
            "NTF_MISSIONS_INTERFACE_INCENTIVISED_VIDEO_AVAILABLE", 
            "NTF_MISSIONS_INTERFACE_INCENTIVISED_REWARD_COMPLETE", 
            "NTF_MISSIONS_INTERFACE_INCENTIVISED_VIDEO_FAILED" );
    }


    // video notified
    public void NTF_MISSIONS_INTERFACE_INCENTIVISED_VIDEO_AVAILABLE()
    {
        KillVideoRewardPopup();
        if( clGameRefs.pAdManager.mIsVideoLoaded() == true )
        { 
            clGameRefs.pAdManager.mShowVideo(); 
        }
        else
        {
            clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK( clPopupManager.POPUP_ID_OK_A, 
            clLocStrings.cLST_POPUP_TITLE_OOPS[clGameData.pLocalization.pLanguageIdx],
            clLocStrings.cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER[clGameData.pLocalization.pLanguageIdx], 
            clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], 
            string.Empty, 
            true );

            // fix disabled buttons if no video is loaded
            if( videoRewardIntent == cINTENT_SKIP )
            { tcBtnSkip.SetInputEnabled(true); }

            if( videoRewardIntent == cINTENT_UNLOCK )
            { 
                tcBtnUnlock.SetInputEnabled(true);
                doProcessLockedMissionTimer = true;
            }
        }
    }


    // error notified
    public void NTF_MISSIONS_INTERFACE_INCENTIVISED_VIDEO_FAILED()
    {
        KillVideoRewardPopup();
        clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK( clPopupManager.POPUP_ID_OK_A, 
        clLocStrings.cLST_POPUP_TITLE_OOPS[clGameData.pLocalization.pLanguageIdx],
        clLocStrings.cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER[clGameData.pLocalization.pLanguageIdx], 
        clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx],  
        string.Empty, 
        true );

		// fix disabled buttons if video failure
		if( videoRewardIntent == cINTENT_SKIP )
		{
			tcBtnSkip.SetInputEnabled(true);	
		}

		if( videoRewardIntent == cINTENT_UNLOCK )
		{
			tcBtnUnlock.SetInputEnabled(true);
			doProcessLockedMissionTimer = true;
        }
    }


    public void NTF_MISSIONS_INTERFACE_INCENTIVISED_REWARD_COMPLETE()
    {
		if( videoRewardIntent == cINTENT_SKIP )
		{
			// go to next mission and record index changes
			clMissionSystem.GetInstance().MoveToNextMission( true );

			// hide pivot and wait for objectives
			pivotIsHidden = true;
			pivotMissions.SpringToHiddenPosition( 0f );

			// forced NTF_MISSION_INTERFACE_REFRESH_STATUS call so that now i can hide pivot and wait for objectives without problems
			NTF_MISSION_INTERFACE_REFRESH_STATUS();
		}

		if( videoRewardIntent == cINTENT_UNLOCK )
		{
			clMissionSystem.UnlockCurrentMission();
			 
			// delayed spring in needed here because i cannot overlapp unlock call and position return call, and rendering bugs would appear in the "unlock btn label"
			// setting springInDelay to 0 causes the spring in to fire exactly at the same time as the spring out call
			pivotMissions.SpringToHiddenPosition( 0f );

			springInDelay = 0.5f;
			doSpringInPivotAfterDelay = true;
			doRefreshInterfaceOnDelayedSpringIn = true;	 
		}

    }


}
