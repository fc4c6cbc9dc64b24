/*
 * Drives the game-over share card. On Setup it picks a GIF or static-image share path from
 * platform checks, decides whether sharing earns a reward, and sets the button texts and pivots to
 * match. Update advances a state machine for each path, but only after Show clears holdProcessing,
 * so nothing runs between Setup and Show. The notification names registered in Setup are handed to
 * clShareBuffer and the popup manager, and their handlers move those states forward. The share
 * button either opens the GIF platform selector or sends the grabbed image with a composed
 * message.
 */
using UnityEngine;

public class clMenuCardShare : clMenuCard
{
	/// <summary>
	/// Setup counts the showings that had no best score, and the reward turns on once that counter
	/// exceeds this value, which is on the fifth such showing since Show last reset it.
	/// </summary>
	private const int cSHOW_REWARD_SHARE_TARGET_COUNT = 4;	// Viewed 4 times

	// Rewards
	public const int cREWARD_DISABLED 	= 0;
	public const int cREWARD_ENABLED 	= 1;
	/// <summary>
	/// Gem amounts indexed by shareRewardAmountIndex; IncrementRewardShareAmountIndex steps through
	/// this list and stops at the last entry.
	/// </summary>
	private static int[]  cSHARE_REWARD_AMOUNT = {75,50,40,30,20,10};

	// Card variables
	public static bool 						playerDidBestScoreThisGameover = false;
	
	// Links to inspector components
	[Header("Root Pivot")]
	public GameObject rootPivot;

	[Header("Share Pivots")]
	public GameObject pivotSimpleShare;
	public GameObject pivotRewardedShare;
	
	[Header("Pivot components")]
	public clMenuScaler scPictureFrameScaler;
	
	[Header("Button Components")]
	public clMenuTouchComponent tcBtnShare;
	
	[Header("Button Texts")]
	public TextMesh txtBtnShare;
	public TextMesh txtBtnShareAndEarn;
	public TextMesh txtBtnFree;
	
	[Header("Share Picture")]
	public SpriteRenderer srShareImageDefault;
	public SpriteRenderer srShareImageGif;
	public SpriteRenderer srShareFrame;
	
	[Header("Sprites")]
	public Sprite sprShareFrameDefault;
	public Sprite sprShareFrameGif;
	
	// Variables
	private int rewardMode;
	/// <summary>
	/// Static, so it carries across game-overs and card instances; it is cleared only by Show when
	/// the reward was offered.
	/// </summary>
	private static int rewardedShareCounter = 0;
	/// <summary>
	/// Static and shared with the static GetCurrentRewardShareAmount, so every instance reads the
	/// same reward step.
	/// </summary>
	private static int shareRewardAmountIndex = 0;
	private int shareMode;
	private int gifShowState;
	private int gifShareTargetPlatform;
	private int gifSavingState;
	private int staticShareState;
	/// <summary>
	/// Seconds of frame time accumulated in the first static-share state before the camera grab is
	/// requested.
	/// </summary>
	private float delayBeforeStaticScreenGrab;
	private int waitFramesForCamGrabCounter;
	/// <summary>
	/// ID returned by the no-button upload popup, kept so HandleGifShareResult can dismiss that
	/// same popup.
	/// </summary>
	private int popupGifUploadID = -1;
	/// <summary>
	/// Starts true so Update does nothing until Show has run.
	/// </summary>
	private bool holdProcessing = true;
	
	// Share mode
	private const int cSHARE_MODE_STATIC 				= 0;
	private const int cSHARE_MODE_GIF					= 1;
	
	// GIF show state
	private const int cGIF_SHOW_STATE_DISABLED 			= -1;
	private const int cGIF_SHOW_STATE_WAIT_GET_GIF_WATERMARK = 0;
	private const int cGIF_SHOW_STATE_WAIT_STOP_REC		= 1;
	private const int cGIF_SHOW_STATE_WAIT_PROCESS_FRAMES	= 2;
    private const int cGIF_SHOW_STATE_DONE              = 3;

    // GIF share platform
	private const int cGIF_TARGET_PLATFORM_FACEBOOK		= 0;
	private const int cGIF_TARGET_PLATFORM_TWITTER		= 1;

    // GIF Save to Camera Roll state
    private const int cGIF_SAVING_STATE_DISABLED        = 0;
    private const int cGIF_SAVING_STATE_SAVING          = 1;
    private const int cGIF_SAVING_STATE_SAVED           = 2;

    // Image saving state
    private const int cSTATIC_SHARE_STATE_DISABLED 				= -1;
	private const int cSTATIC_SHARE_STATE_WAIT_GAME_OVER_ADJUSTS= 0;
	private const int cSTATIC_SHARE_STATE_MAIN_CAMERA_REQUEST	= 1;
	private const int cSTATIC_SHARE_STATE_WAIT_FRAME_GRAB 		= 2;
	private const int cSTATIC_SHARE_STATE_SHOW_FRAME 			= 3;	
	private const int cSTATIC_SHARE_STATE_DONE					= 4;
	
	#region IMPLEMENTED MENU CARD METHODS
	public override void			Setup()
	{
		// Both state machines start disabled, and only the one for the chosen share mode is armed
		// below; the disabled value matches no case in Update, so the other switch does nothing.
		staticShareState = cSTATIC_SHARE_STATE_DISABLED;
		gifShowState = cGIF_SHOW_STATE_DISABLED;
        gifSavingState = cGIF_SAVING_STATE_DISABLED;
        // Register for user interface button notifications
        clNotificationCenter.AddObserver(this, "NTF_BTN_SHARE");
        clNotificationCenter.AddObserver(this, "NTF_SHARE_CARD_GOT_GIF_WATERMARK");
        clNotificationCenter.AddObserver(this, "NTF_SHARE_CARD_STATIC_SHARE_GRAB_COMPLETED");
        clNotificationCenter.AddObserver(this, "NTF_SHARE_CARD_GIF_SHARE_SELECT_OPTION");

        // GIF sharing needs GIF support in clShareBuffer and at least one of the two apps; failing
        // either check falls back to the static screenshot path.
        bool shouldDoGifShare = true;
        if(!clShareBuffer.GifSupported()) shouldDoGifShare = false;
        if (!clIOSTools.mHasAppFacebook() && !clIOSTools.mHasAppTwitter()) shouldDoGifShare = false;
        shareMode = shouldDoGifShare ? cSHARE_MODE_GIF : cSHARE_MODE_STATIC;
		
		// The frame stays scaled out and both images stay hidden until a grabbed image is ready to
		// be shown.
		scPictureFrameScaler.SetScaledOut();
		srShareImageGif.gameObject.SetActive(false);
		srShareImageDefault.gameObject.SetActive(false);
			
			
		if(shareMode == cSHARE_MODE_GIF)
		{
			srShareFrame.sprite = sprShareFrameGif;			
			// The watermark pivot is built with the best score before the grab, and the
			// notification name passed here is the one registered above, whose handler advances
			// gifShowState.
			clShareBuffer.instance.SetupPivot_GifWatermark(clGameRefs.pProfileManager.mGetBestScore());
			clShareBuffer.instance.RequestGrabScreen(false, "NTF_SHARE_CARD_GOT_GIF_WATERMARK");			
			gifShowState = cGIF_SHOW_STATE_WAIT_GET_GIF_WATERMARK;
		}
		else
		{
			// The static path waits for accumulated frame time in Update before asking the main
			// camera for a grab; the counter is set again when that happens.
			delayBeforeStaticScreenGrab = 0f;
			waitFramesForCamGrabCounter = 2;
			srShareFrame.sprite = sprShareFrameDefault;
			staticShareState = cSTATIC_SHARE_STATE_WAIT_GAME_OVER_ADJUSTS;
		}

        // Setup rewards
		rewardMode = cREWARD_DISABLED;
		// Example without a best score: the counter reaches 1, 2, 3 and 4 over four game-overs
		// with no reward; on the fifth it becomes 5, which is greater than 4, so the reward is
		// enabled and Show then resets the counter to 0.
		if(playerDidBestScoreThisGameover)
		{
			rewardMode = cREWARD_ENABLED;
		}
		else
		{
			rewardedShareCounter++;
			if(rewardedShareCounter > cSHOW_REWARD_SHARE_TARGET_COUNT)
			{
				rewardMode = cREWARD_ENABLED;
			}
		}

		switch(rewardMode)
		{
		case cREWARD_ENABLED:
			// Text and scale are both indexed by the current language index, so the two tables
			// must have an entry for every language.
			txtBtnShareAndEarn.text = clLocStrings.cLST_CARD_SHARE_BTN_SHARE_AND_EARD[clGameData.pLocalization.pLanguageIdx];
			txtBtnShareAndEarn.transform.localScale = clLocStrings.cLVEC_LST_CARD_SHARE_BTN_SHARE_AND_EARD[clGameData.pLocalization.pLanguageIdx];
			txtBtnFree.text = clLocStrings.cLST_CARD_SHARE_BTN_SHARE_FREE[clGameData.pLocalization.pLanguageIdx];
			pivotRewardedShare.SetActive(true);
			pivotSimpleShare.SetActive(false);
			break;
		case cREWARD_DISABLED:
			txtBtnShare.text = clLocStrings.cLST_CARD_SHARE_BTN_SIMPLE_SHARE[clGameData.pLocalization.pLanguageIdx];
			pivotRewardedShare.SetActive(false);
			pivotSimpleShare.SetActive(true);
			break;
		}

		holdProcessing = true;
	}
	
	public override void			CleanUp()
	{
		// Stop listening to button notifications
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_SHARE");
        clNotificationCenter.RemoveObserver(this, "NTF_SHARE_CARD_GOT_GIF_WATERMARK");
        clNotificationCenter.RemoveObserver(this, "NTF_SHARE_CARD_STATIC_SHARE_GRAB_COMPLETED");
        clNotificationCenter.RemoveObserver(this, "NTF_SHARE_CARD_GIF_SHARE_SELECT_OPTION");
	}
	
	public override void			Show()
	{
		rootPivot.SetActive(true);
		// The counter restarts only when a rewarded card is actually shown, not when one is merely
		// set up.
		if(rewardMode == cREWARD_ENABLED) rewardedShareCounter = 0;		
		holdProcessing				= false;
	}
	
	public override void			Hide()
	{
		rootPivot.SetActive(false);
	}
	
	public override void			Refresh()
	{
	}
	
	public override void			SetInputEnable(bool state)
	{
		isInputEnabled			= state;
	}
	#endregion

	#region User Interface Methods
	public void			NTF_BTN_SHARE()
	{
		// Taps are ignored while the menu has input disabled through SetInputEnable.
		if (!isInputEnabled) return;

		if(shareMode == cSHARE_MODE_GIF)
		{
			ShowGifSharePopup();
		}
		else
		{
            ExecuteStaticShare();
		}
	}

	// Check if we're rewarding player
	public bool 		IsSharingRewarded()
	{
		return (rewardMode == cREWARD_ENABLED);
	}

	public void 		IncrementRewardShareAmountIndex()
	{
		shareRewardAmountIndex += 1;
		// Clamps at the last index: after five or more calls the index stays at 5 and the amount
		// stays at 10.
		if(shareRewardAmountIndex > cSHARE_REWARD_AMOUNT.Length - 1) shareRewardAmountIndex = cSHARE_REWARD_AMOUNT.Length - 1;
	}

	public static int 	GetCurrentRewardShareAmount()
	{
		return cSHARE_REWARD_AMOUNT[shareRewardAmountIndex];
	}
	
	#endregion

	#region Update Logic
	void			Update()
	{		
		// Hold on, do nothing for now
		if(holdProcessing) return;
		
		// GIF Share Methodology
		switch(gifShowState)
		{
		case cGIF_SHOW_STATE_WAIT_GET_GIF_WATERMARK: break;
		case cGIF_SHOW_STATE_WAIT_STOP_REC:
			if(clShareBuffer.instance.hasRecordedGif)
			{
			}
			break;
		case cGIF_SHOW_STATE_WAIT_PROCESS_FRAMES: break;
        case cGIF_SHOW_STATE_DONE: 
                break;
        }

        // Choosing a GIF platform sets the saving state; each frame then polls
        // clShareBuffer.hasSavedGif and moves to saved once it is set.
        switch (gifSavingState)
        {
            case cGIF_SAVING_STATE_DISABLED: break;
            case cGIF_SAVING_STATE_SAVING:
                if(clShareBuffer.instance.hasSavedGif)
                {
                    string msg = GetSharingCompositionString();                    
                    gifSavingState = cGIF_SAVING_STATE_SAVED;
                }
                break;
            case cGIF_SAVING_STATE_SAVED: break;
        }

		// Static Share Methodology
		switch(staticShareState)
		{
		// Accumulates Time.deltaTime; at 60 fps, which is about 0.0167 s a frame, the 1.15
		// threshold is passed after roughly 70 frames.
		case cSTATIC_SHARE_STATE_WAIT_GAME_OVER_ADJUSTS:
			{
				delayBeforeStaticScreenGrab += Time.deltaTime;
				if(delayBeforeStaticScreenGrab > 1.15f)
				{
					clGameRefs.pMainCamera.pScript.RequestGrabScreen();
					// Counts down over two Update calls: the next frame brings it to 1 and the one
					// after brings it to 0, which is when the share-buffer grab is made.
					waitFramesForCamGrabCounter = 2;
					staticShareState = cSTATIC_SHARE_STATE_MAIN_CAMERA_REQUEST;
				}
			}
			break;
		case cSTATIC_SHARE_STATE_MAIN_CAMERA_REQUEST:			
			waitFramesForCamGrabCounter -= 1;			
			if(waitFramesForCamGrabCounter <= 0)
			{
				// Pivot setup - screen grab should be finished
				clShareBuffer.instance.SetupPivot_ScoreShare(clGameRefs.pProfileManager.mGetBestScore());
				// Screen grab
				clShareBuffer.instance.RequestGrabScreen(false, "NTF_SHARE_CARD_STATIC_SHARE_GRAB_COMPLETED");				
				staticShareState = cSTATIC_SHARE_STATE_WAIT_FRAME_GRAB;
			}
			break;
		// Waits for the grab-completed notification handler to move the state to SHOW_FRAME.
		case cSTATIC_SHARE_STATE_WAIT_FRAME_GRAB: break;
		case cSTATIC_SHARE_STATE_SHOW_FRAME: {
				// Show the grabbed image in the picture frame
				bool doFinalize = true;
				if(clShareBuffer.instance.canShareImage)
				{
					if(clShareBuffer.instance.shareImage != null)
					{						
						srShareImageDefault.gameObject.SetActive(true);
						// Cuts a fixed 512 by 512 rect from the texture origin, pivoted at the
						// centre at 100 pixels per unit, so it assumes a texture at least 512
						// pixels on each side.
						Sprite spr = Sprite.Create(clShareBuffer.instance.shareImage, new Rect(0, 0, 512, 512), new Vector2(0.5f, 0.5f), 100);
						
						if(spr != null)
						{
							srShareImageDefault.sprite = spr;
							doFinalize = false;
							scPictureFrameScaler.ScaleIn(false);
						}
					}
				}		
				
				// Overrule - something has gone wrong
				if(doFinalize)
				{
					// Reached when the image can't be shared, is null, or gave no sprite: the card
					// marks itself disabled, hides, and unregisters its notifications, and the
					// state still moves to done.
					selfDisable = true;
					rootPivot.SetActive(false);
					CleanUp();					
				}
				staticShareState = cSTATIC_SHARE_STATE_DONE;				
			}
			break;
		case cSTATIC_SHARE_STATE_DONE: break;
		}		
	}

	// NOTIFICATIONS
	public void		NTF_SHARE_CARD_GOT_GIF_WATERMARK()
	{
		gifShowState = cGIF_SHOW_STATE_WAIT_STOP_REC;
	}

	public void		NTF_SHARE_CARD_STATIC_SHARE_GRAB_COMPLETED()
	{
		staticShareState = cSTATIC_SHARE_STATE_SHOW_FRAME;
	}	

	string 			GetSharingCompositionString()
	{
		// The message is the localized lead-in, then the best score, then the localized game-name
		// suffix, all in the current language.
		return 	clLocStrings.cLST_SHARE_I_JUST_SCORED[clGameData.pLocalization.pLanguageIdx] + 
				clGameRefs.pProfileManager.mGetBestScore() + 
				clLocStrings.cLST_SHARE_ON_GAME_NAME[clGameData.pLocalization.pLanguageIdx];
	}

	void			ExecuteStaticShare()
	{
		// Sharing is refused until the static state machine reaches done, so a tap during the grab
		// delay only logs a message.
		if(staticShareState != cSTATIC_SHARE_STATE_DONE)
		{
			Debug.Log("Not ready to share static!");
			return;
		}

        string msg = GetSharingCompositionString();
		clAndroidTools.ShareScreenshot(clShareBuffer.instance.shareImage, msg, string.Empty);
		if(rewardMode == cREWARD_ENABLED)
		{
			// Uses the current reward step without advancing it; the OK popup posts
			// NTF_GAME_OVER_SHARE_REWARD_RECEIVED.
			clPopupEarnedStars.rewardAmount = cSHARE_REWARD_AMOUNT[shareRewardAmountIndex];
			clPopupEarnedStars.rewardType = clPopupEarnedStars.cREWARD_TYPE_GEMS;
			clPopupEarnedStars.allowOneMoreWithVideoReward = false;
			clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_EARNED_STARS, clLocStrings.cLST_POPUP_TITLE_CONGRATULATIONS[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_YOU_EARNED[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], "NTF_GAME_OVER_SHARE_REWARD_RECEIVED", true);
		}
        // The mission event fires on every static share, whether or not it was rewarded.
        clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_SHARE_SCORE, 1, null);
        Debug.Log("Shared: " + msg);
    }

	// Popup
	void 			ShowGifSharePopup()
	{
		// Sends -1 when the reward is off, and otherwise the current step's amount.
		clPopupGifShareSelect.rewardAmount = rewardMode == cREWARD_ENABLED ? cSHARE_REWARD_AMOUNT[shareRewardAmountIndex] : -1;
		clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupYesNoCancel(clPopupManager.POPUP_ID_GIF_SHARE_SELECT, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "NTF_SHARE_CARD_GIF_SHARE_SELECT_OPTION");
	}

	// Notification handler for GIF popup selector
    public void    NTF_SHARE_CARD_GIF_SHARE_SELECT_OPTION(clNotification n)
    {        
		// Facebook?
		switch((int)n.pData["result"])
		{
            case clPopupManager.RESULT_BTN_A:
                gifShareTargetPlatform = cGIF_TARGET_PLATFORM_FACEBOOK;
                popupGifUploadID = clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons(clPopupManager.POPUP_ID_GIF_UPLOAD, string.Empty, string.Empty, string.Empty, false, 0f, true);
                gifSavingState = cGIF_SAVING_STATE_SAVING;
                break;
            case clPopupManager.RESULT_BTN_B:
                gifShareTargetPlatform = cGIF_TARGET_PLATFORM_TWITTER;
                popupGifUploadID = clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons(clPopupManager.POPUP_ID_GIF_UPLOAD, string.Empty, string.Empty, string.Empty, false, 0f, true);
                gifSavingState = cGIF_SAVING_STATE_SAVING;
                break;
		case clPopupManager.RESULT_BTN_C:
			
			break;
		default:
			
			break;
		}
	}

	void			HandleGifShareResult(bool didShare)
	{
		// Closes the upload popup by the ID stored when it was opened, before any result popup is
		// requested.
		clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp(popupGifUploadID, false);
		
		// OK State
		if(didShare)
		{
            // Handle reward
			if(rewardMode == cREWARD_ENABLED)
			{
				clPopupEarnedStars.rewardAmount = cSHARE_REWARD_AMOUNT[shareRewardAmountIndex];
				clPopupEarnedStars.rewardType = clPopupEarnedStars.cREWARD_TYPE_GEMS;
				clPopupEarnedStars.allowOneMoreWithVideoReward = false;
				clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_EARNED_STARS, clLocStrings.cLST_POPUP_TITLE_CONGRATULATIONS[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_YOU_EARNED[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], "NTF_GAME_OVER_SHARE_REWARD_RECEIVED", true);
			}
            // On this path the mission event is counted only when the share succeeded.
            clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_SHARE_SCORE, 1, null);
        }
		else
		// Fail State
		{
			clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_OK_A, string.Empty, clLocStrings.cLST_CARD_SHARE_POPUP_SHARE_FAILED[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], string.Empty, true);
		}
	}
	#endregion
}
