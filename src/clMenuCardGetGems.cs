/*
 * Runs a card that requests a rewarded video ad and follows the ad manager's callback
 * notifications to the end. A tap shows a wait popup and asks the ad manager for a video, passing
 * three notification names to post back. Those names land on the handlers below: an available
 * video is shown or turns into an error popup, a failure shows an error popup, and a completed
 * reward opens a popup whose closing posts the reevaluate notification. Every path ends by posting
 * NTF_GAME_OVER_CARD_END. A static counter marks every second Setup as ready to show.
 */
using UnityEngine;

public class clMenuCardGetGems : clMenuCard 
{
	// Constants
	public const int cDEFAULT_VIDEO_REWARD_TIMER_VALUE = 1;
	public const int cTARGET_COUNT 					   = 2;

	// Components
	[Header("Root Pivot")]
	public GameObject 		rootPivot;

	[Header("Button Components")]
	public clMenuTouchComponent tcBtnGetGems;

	[Header("Button Pivots")]
	public GameObject btnGetGemsPivotFree;
	public GameObject btnGetGemsPivotTimerLock;

	[Header("Button Sprites")]
	public SpriteRenderer			srVideoRewardButton;

	[Header("Button Texts")]
	public TextMesh			txtGetGems;
	public TextMesh			txtGetGemsFree;
	public TextMesh			txtGetGemsTimer;

	[Header("Fuses")]
	public clMenuFuse		fuseGetGems;

	[Header("Sprites")]
	public Sprite		sprGreyButton;
	public Sprite		sprOrangeButton;
	public Sprite		sprBlueButton;

	// Values
	private int			videoRewardWaitPopup_ID;

	private bool 			doProcessVideoRewardTimer;
	private System.DateTime videoRewardTimer;

	private bool			isReadyToShow;

	/// <summary>
	/// Static, so one count is shared by all instances and survives between Setup calls on
	/// different cards.
	/// </summary>
	private static int		showCount = 0;


	public override void Setup ()
	{
		txtGetGems.text			   					= clLocStrings.cLST_SUB_OPTIONS_GET_GEMS[clGameData.pLocalization.pLanguageIdx];				
		txtGetGems.transform.localScale				= clLocStrings.cLVEC_SUB_OPTIONS_GET_GEMS		   [clGameData.pLocalization.pLanguageIdx];
		txtGetGemsFree.text		  				  	= clLocStrings.cLST_SUB_OPTIONS_FREE  					   [clGameData.pLocalization.pLanguageIdx];

		// Observers are registered by method name, and CleanUp must remove exactly these five
		// names.
		clNotificationCenter.AddObserver(this, "NTF_BTN_GET_GEMS");
		clNotificationCenter.AddObserver(this, "NTF_MC_GET_GEMS_INCENTIVISED_REWARD_COMPLETE");
		clNotificationCenter.AddObserver(this, "NTF_MC_GET_GEMS_INCENTIVISED_VIDEO_AVAILABLE");
		clNotificationCenter.AddObserver(this, "NTF_MC_GET_GEMS_INCENTIVISED_VIDEO_FAILED");
		clNotificationCenter.AddObserver(this, "NTF_MC_GET_GEMS_REEVALUATE_VIDEO_REWARD");

		UpdateVideoRewardState();	

		// Example: the first Setup makes it 1 (not ready), the second makes it 2, which equals
		// cTARGET_COUNT, so the card is ready and the count resets to 0. The third Setup starts
		// over at 1.
		showCount++;

		isReadyToShow = showCount == cTARGET_COUNT;

		if(isReadyToShow)
		{
			showCount = 0;
		}
	}

	public bool IsReadyToShow()
	{
		return isReadyToShow;
	}

	void Update()
	{
		if(doProcessVideoRewardTimer)
		{
			ProcessVideoRewardTimer ();
		}
	}

	public override void CleanUp ()
	{
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_GET_GEMS");
		clNotificationCenter.RemoveObserver(this, "NTF_MC_GET_GEMS_INCENTIVISED_REWARD_COMPLETE");
		clNotificationCenter.RemoveObserver(this, "NTF_MC_GET_GEMS_INCENTIVISED_VIDEO_AVAILABLE");
		clNotificationCenter.RemoveObserver(this, "NTF_MC_GET_GEMS_INCENTIVISED_VIDEO_FAILED");
		clNotificationCenter.RemoveObserver(this, "NTF_MC_GET_GEMS_REEVALUATE_VIDEO_REWARD");
	}

	public override void Show ()
	{
		rootPivot.SetActive (true);
	}

	public override void Hide ()
	{
		rootPivot.SetActive (false);
	}

	public override void Refresh ()
	{
		
	}

	public override void SetInputEnable(bool state)
	{
		isInputEnabled = state;
	}

	/// <summary>
	/// Uses the ID stored when the wait popup was requested, so it only dismisses that popup.
	/// </summary>
	public void KillVideoRewardPopup()
	{
		clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp(videoRewardWaitPopup_ID, false);
	}

	public void NTF_BTN_GET_GEMS()
	{
		// Taps are ignored while the card's input is disabled.
		if(!isInputEnabled) return;

		// Stops before any popup or ad request when the connectivity check returns false.
		if(!clSubMain.VerifyInternetWithFeedbackPopup())
		{
			return;
		}

		// The returned ID is kept so that whichever ad callback arrives can dismiss this wait
		// popup.
		videoRewardWaitPopup_ID = clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons(clPopupManager.POPUP_ID_NO_BUTTONS_SPINNER, 
			clLocStrings.cLST_POPUP_TITLE_FREE_STARS [clGameData.pLocalization.pLanguageIdx], 
			clLocStrings.cLST_POPUP_MSG_PLEASE_WAIT  [clGameData.pLocalization.pLanguageIdx], 
			string.Empty, 
			false, 
			0, 
			true);

		//Request the video ad now.
		clGameRefs.pAdManager.mRequestVideo("NTF_MC_GET_GEMS_INCENTIVISED_VIDEO_AVAILABLE", "NTF_MC_GET_GEMS_INCENTIVISED_REWARD_COMPLETE", "NTF_MC_GET_GEMS_INCENTIVISED_VIDEO_FAILED");

		// Posted after the request. The matching NTF_GAME_OVER_CARD_END comes from an error
		// popup's OK button or from the reevaluate handler.
		clNotificationCenter.PostNotification(this, "NTF_GAME_OVER_CARD_START");
	}

	public void NTF_MC_GET_GEMS_INCENTIVISED_VIDEO_AVAILABLE()
	{
		KillVideoRewardPopup ();

		// The availability notification alone does not show the video. Loading is checked again,
		// and the Oops popup's OK posts the card-end notification.
		if(clGameRefs.pAdManager.mIsVideoLoaded())
		{
			clGameRefs.pAdManager.mShowVideo();
		}
		else
		{
			clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_OK_A, 
				clLocStrings.cLST_POPUP_TITLE_OOPS					[clGameData.pLocalization.pLanguageIdx], 
				clLocStrings.cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER  [clGameData.pLocalization.pLanguageIdx], 
				clLocStrings.cLST_POPUP_BTN_OK  	   			 	[clGameData.pLocalization.pLanguageIdx],
				"NTF_GAME_OVER_CARD_END", true);
		}

	}


	public void NTF_MC_GET_GEMS_INCENTIVISED_VIDEO_FAILED()
	{
		KillVideoRewardPopup ();

		clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_OK_A, 
			clLocStrings.cLST_POPUP_TITLE_OOPS					[clGameData.pLocalization.pLanguageIdx], 
			clLocStrings.cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER  [clGameData.pLocalization.pLanguageIdx], 
			clLocStrings.cLST_POPUP_BTN_OK  	   			 	[clGameData.pLocalization.pLanguageIdx],
			"NTF_GAME_OVER_CARD_END", true);
	}

	public void NTF_MC_GET_GEMS_INCENTIVISED_REWARD_COMPLETE()
	{
		// Set before the popup is requested, so that when it closes the reevaluate handler below
		// runs.
		clPopupSpinner.notificationAfterPopupClose = "NTF_MC_GET_GEMS_REEVALUATE_VIDEO_REWARD";

		clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons(clPopupManager.POPUP_ID_REWARD_SPINNER, 
			string.Empty, 
			string.Empty , 
			string.Empty, 
			false, 0, true);
	}

	public void NTF_MC_GET_GEMS_REEVALUATE_VIDEO_REWARD()
	{
		// The target time is one minute from now and is saved to the profile before the visuals
		// are refreshed.
		System.DateTime timerStamp = System.DateTime.Now.AddMinutes(cDEFAULT_VIDEO_REWARD_TIMER_VALUE);
		clGameRefs.pProfileManager.mSetVideoRewardTargetTime (timerStamp);
		clGameRefs.pProfileManager.mSaveData ();

		UpdateVideoRewardState();

		// Posted only when the menu manager's active submenu index is 2.
		if(clGameRefs.pMenuManager.pScript.activeSubMenuIndex == clMenuManager.SUB_IDX_GAME_OVER)
		{
			clNotificationCenter.PostNotification(this, "NTF_GAMEOVER_VIDEO_REWARD_RECIEVED");
		}

		clNotificationCenter.PostNotification(this, "NTF_GAME_OVER_CARD_END");
	}

	public void UpdateVideoRewardState()
	{
		// Fills videoRewardTimer, the value ProcessVideoRewardTimer counts down against. The
		// visuals below are set the same way whatever the stored time is.
		videoRewardTimer = clGameRefs.pProfileManager.mGetVideoRewardTargetTime();

		//No timers for the moment
		btnGetGemsPivotFree.SetActive(true);
		btnGetGemsPivotTimerLock.SetActive(false);
		srVideoRewardButton.sprite = sprBlueButton;

		// With this false, Update never calls ProcessVideoRewardTimer after this method runs.
		doProcessVideoRewardTimer = false;

		tcBtnGetGems.SetInputEnabled(true);
		fuseGetGems.SetPause(false);
	}


	// Host Update
	public void ProcessVideoRewardTimer()
	{
		//Check if out of timer.
		System.TimeSpan difference = videoRewardTimer.Subtract(System.DateTime.Now);
		// A negative span means the target time has passed, so the state is refreshed instead of
		// drawing a countdown.
		if(difference.TotalSeconds < 0)
		{
			UpdateVideoRewardState();
		}
		else
		{
			// Only the Minutes and Seconds parts are shown. For example, 90 s left shows "01:30",
			// and 1 h 05 min shows "05:00".
			txtGetGemsTimer.text = difference.Minutes.ToString("00") + ":" + difference.Seconds.ToString("00");
		}
	}


}
