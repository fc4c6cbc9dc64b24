/*
 * Runs a free-gift card that grants shop tokens on a timer, with the reward and wait taken from a
 * fixed schedule. Setup, each grant and the end of a countdown all call UpdateGiftState. That
 * method compares now with the profile's stored target time, shows a ready or locked button, and
 * switches the per-frame countdown on while locked. ExecuteGift pays the current turn's amount,
 * shows a reward popup, saves the next target time and moves a static turn index forward. Static
 * fields shared by all instances hold the schedule position and how often the card may show.
 */
using UnityEngine;

public class clMenuCardGift : clMenuCard 
{
	// Constants
	private const int cGIFT_SHOW_FREQ = 2;

	// Components
	[Header("Root Pivot")]
	public GameObject 		rootPivot;

	[Header("Button Components")]
	public clMenuTouchComponent tcBtnGift;

	[Header("Button Pivots")]
	public GameObject btnGiftPivotReady;
	public GameObject btnGiftPivotTimerLock;

	[Header("Button Sprites")]
	public SpriteRenderer		srGiftButton;

	[Header("Button Texts")]
	public TextMesh		txtGiftFree;
	public TextMesh		txtGiftGetNow;
	public TextMesh		txtGiftTimer;

	[Header("Fuses")]
	public clMenuFuse		fuseGetGift;

	[Header("Sprites")]
	public Sprite		sprGreyButton;
	public Sprite		sprOrangeButton;
	public Sprite		sprBlueButton;

	// Values
	private bool 			doProcessGiftRewardTimer;
	private System.DateTime giftRewardTimer;

	private bool			giftIsReadyToCollect;
	private bool 			giftCanShow;

	/// <summary>
	/// Parallel to cFREE_GIFT_AMOUNT and indexed by the same turn, so both arrays must stay the
	/// same length.
	/// </summary>
	private static int[] 	cFREE_GIFT_INTERVALS = {5, 10, 20, 30, 30, 30};
	private static int[] 	cFREE_GIFT_AMOUNT    = {100, 50, 25, 10, 10, 10}; 

	/// <summary>
	/// Held only in this static field, while the target time is saved to the profile.
	/// </summary>
	private static int		currentFreeGiftTurn = 0; 

	private static int		giftShowFrequencyCounter = 0;

	public override void Setup ()
	{
		txtGiftFree.text			   				= clLocStrings.cLST_CARD_GIFT_FREE_GIFT[clGameData.pLocalization.pLanguageIdx];				
		txtGiftFree.transform.localScale			= clLocStrings.cLVEC_LST_CARD_GIFT_FREE_GIFT[clGameData.pLocalization.pLanguageIdx];
		txtGiftGetNow.text		  				  	= clLocStrings.cLST_CARD_GIFT_GET_NOW   [clGameData.pLocalization.pLanguageIdx];
		txtGiftGetNow.transform.localScale			= clLocStrings.cLVEC_LST_CARD_GIFT_GET_NOW[clGameData.pLocalization.pLanguageIdx];

		clNotificationCenter.AddObserver(this, "NTF_BTN_GET_GIFT");

		UpdateGiftState();
	}

	void Update()
	{
		if(doProcessGiftRewardTimer)
		{
			ProcessGiftTimer ();
		}
	}

	public override void CleanUp ()
	{
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_GET_GIFT");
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

	public void NTF_BTN_GET_GIFT()
	{
		if(!isInputEnabled) return;

		clNotificationCenter.PostNotification(this, "NTF_GAME_OVER_CARD_START");

		ExecuteGift();
	}


	private void UpdateGiftState()
	{
		//Check if out of timer.
		giftRewardTimer = clGameRefs.pProfileManager.mGetGiftTargetTime();

		bool iTimerIsOver = false;
		// A target time equal to now already counts as over.
		if(System.DateTime.Now.Ticks >= giftRewardTimer.Ticks)
		{
			iTimerIsOver = true;
		}

		if(iTimerIsOver)
		{
			btnGiftPivotReady.SetActive(true);
			btnGiftPivotTimerLock.SetActive(false);
			srGiftButton.sprite = sprOrangeButton;

			doProcessGiftRewardTimer = false;

			tcBtnGift.SetInputEnabled(true);
			fuseGetGift.SetPause(false);

			giftIsReadyToCollect = true;
		}
		else
		{
			btnGiftPivotReady.SetActive(false);
			btnGiftPivotTimerLock.SetActive(true);
			srGiftButton.sprite = sprGreyButton;

			doProcessGiftRewardTimer = true;

			// While locked, the button's touch input is disabled and the countdown runs from
			// Update.
			tcBtnGift.SetInputEnabled(false);
			fuseGetGift.SetPause(true);

			giftIsReadyToCollect = false;
		}

		// Counts calls, not visits. Starting at 0: the first call gives true and sets 2, the next
		// two give false (2→1, 1→0), and the fourth gives true again. Setup, ExecuteGift and the
		// end of a countdown each advance it.
		if(giftShowFrequencyCounter == 0)
		{
			giftCanShow = true;
			giftShowFrequencyCounter = cGIFT_SHOW_FREQ;
		}
		else
		{
			giftCanShow = false;
			giftShowFrequencyCounter--;
		}
	}

	public bool IsGiftReadyToCollect()
	{
		return giftIsReadyToCollect;
	}

	public bool IsGiftReadyToShow()
	{
		return giftCanShow;
	}

	private void ExecuteGift()
	{
		// Read before the turn moves forward. For example, turn 0 pays 100 tokens and sets the
		// next gift 5 minutes away.
		int amount = cFREE_GIFT_AMOUNT[currentFreeGiftTurn];

		//Display popup showing the gift reward.
		clPopupEarnedStars.rewardAmount 					= amount;
		clPopupEarnedStars.rewardType 						= clPopupEarnedStars.cREWARD_TYPE_GEMS;
		// These static popup fields are set before RequestPopupOK so the reward popup can read
		// them.
		clPopupEarnedStars.allowOneMoreWithVideoReward		= true;
		clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_EARNED_STARS, 
			clLocStrings.cLST_POPUP_TITLE_CONGRATULATIONS  [clGameData.pLocalization.pLanguageIdx], 
			clLocStrings.cLST_POPUP_MSG_YOU_EARNED 		   [clGameData.pLocalization.pLanguageIdx], 
			clLocStrings.cLST_POPUP_BTN_OK 		  		   [clGameData.pLocalization.pLanguageIdx],
			"NTF_GAME_OVER_GIFT_RECEIVED", true);

		clGameRefs.pProfileManager.mAddShopTokens(amount);

		//Set new timer;
		giftRewardTimer = System.DateTime.Now.AddMinutes(cFREE_GIFT_INTERVALS[currentFreeGiftTurn]);
		clGameRefs.pProfileManager.mSetGiftTargetTime (giftRewardTimer);
		clGameRefs.pProfileManager.mSaveData ();

		//Increase Turn Counter
		if(currentFreeGiftTurn < cFREE_GIFT_AMOUNT.Length - 1)
		{
			currentFreeGiftTurn++;
		}
		else
		{
			currentFreeGiftTurn = 0;
		}

		//Update visuals.
		UpdateGiftState();
	}


	// Host Update
	public void ProcessGiftTimer()
	{
		//Check if out of timer.
		System.TimeSpan difference = giftRewardTimer.Subtract(System.DateTime.Now);
		// Once the span goes negative, UpdateGiftState unlocks the gift and stops this polling.
		if(difference.TotalSeconds < 0)
		{
			UpdateGiftState();
		}
		else
		{
			// Same "MM:SS" format as the countdown for the video card, drawn from the Minutes and
			// Seconds parts.
			txtGiftTimer.text = difference.Minutes.ToString("00") + ":" + difference.Seconds.ToString("00");
		}
	}

}
