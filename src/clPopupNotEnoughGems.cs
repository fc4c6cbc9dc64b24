/*
 * Popup telling the player they lack gems, with localized texts and a get-gems button that stays
 * locked while a video reward timer runs. UpdateVideoRewardState compares the profile's target
 * time with the current time. It then switches the pivots, button sprite, touch input and fuse
 * between their locked and free states. While the button is locked, Update calls
 * ProcessVideoRewardTimer each frame to show the time left, and calls UpdateVideoRewardState again
 * once that time has passed. The caption, message and button text setters ignore their input.
 */
using UnityEngine;
using System;

public class clPopupNotEnoughGems : clPopup
{
	[Header("Texts")]
	// my own constants
	public TextMesh 			txtTitle;
	public TextMesh				txtMessage;

	public TextMesh				txtGetGems;
	public TextMesh				txtGetGemsFree;
	
	[Header("Components")]
	public clMenuTouchComponent 		buttonA;
	public clMenuTouchComponent 		buttonB;
	
	[Header("Button Pivots")]
	public GameObject 					btnGetGemsPivotFree;
	public GameObject 					btnGetGemsPivotTimerLock;
	
	[Header("Button Sprites")]
	public SpriteRenderer 				srVideoRewardButton;
	
	[Header("Button Texts")]
	public TextMesh 					txtGetGemsTimer;

	[Header("Button Components")]
	public clMenuTouchComponent 		btnGetGemsTouchComponent;
	
	[Header("Fuses")]
	public clMenuFuse 					fuseGetGems;
	
	[Header("Sprites")]
	public Sprite						sprGreyButton;
	public Sprite						sprOrangeButton;
	
	private int 						videoRewardWaitPopup_ID;
	
	/// <summary>
	/// Set only by UpdateVideoRewardState; it is true exactly while the button is locked.
	/// </summary>
	private bool						doProcessVideoRewardTimer;
	private DateTime					videoRewardTimer;

	// Use this for initialization
	void Start ()
	{
		if (this.pivot 		== null)
		{
			Debug.Log("ERROR: Null components found on popup: " + this.gameObject.name);
		}

		// update texts
		txtTitle.text = clLocStrings.cLST_POPUP_MSG_SHOP_NOT_ENOUGH_GEMS[clGameData.pLocalization.pLanguageIdx];
		txtMessage.text = clLocStrings.cLST_POPUP_MSG_KEEP_PLAYING_TO_GET_GEMS[clGameData.pLocalization.pLanguageIdx];

		// Each text is picked from a clLocStrings array by the current language index, and this
		// label also takes a per-language scale.
		txtGetGems.text = clLocStrings.cLST_SUB_OPTIONS_GET_GEMS[clGameData.pLocalization.pLanguageIdx];
		txtGetGems.transform.localScale = clLocStrings.cLVEC_SUB_OPTIONS_GET_GEMS[clGameData.pLocalization.pLanguageIdx];
		txtGetGemsFree.text = clLocStrings.cLST_SUB_OPTIONS_FREE[clGameData.pLocalization.pLanguageIdx];

		// update video reward state
		UpdateVideoRewardState ();
	}

	public void Update()
	{
		if (doProcessVideoRewardTimer) 
		{
			ProcessVideoRewardTimer ();
		}
	}

	public override void SetCaption(string captionString)
	{
	}

	public override void SetMessage(string textString)
	{
	}

	public override void SetButtonAText(string textString)
	{
	}

	public override void SetButtonBText(string textString)
	{
	}

	public override void SetButtonANotification(string notificationName)
	{
		buttonA.touchUpNotification 		= notificationName;
		buttonA.touchNotificationHash 		= popupID.ToString();
	}

	public override void SetButtonBNotification(string notificationName)
	{
		buttonB.touchUpNotification 		= notificationName;
		buttonB.touchNotificationHash 		= popupID.ToString();
	}

	public void UpdateVideoRewardState()
	{
		// check time to video reward
		videoRewardTimer = clGameRefs.pProfileManager.mGetVideoRewardTargetTime();
		bool isTimerActive = false;
		// The button is locked only while the current time is strictly before the target; a target
		// that is now or already past leaves it free.
		if (DateTime.Now.Ticks < videoRewardTimer.Ticks) 
		{
			isTimerActive = true;
		}

		// apply state
		if (isTimerActive) {
			// apply pivots
			btnGetGemsPivotFree.SetActive(false);
			btnGetGemsPivotTimerLock.SetActive(true);

			// apply button sprites
			srVideoRewardButton.sprite = sprGreyButton;

			// timer
			doProcessVideoRewardTimer = true;

			// touch & fuse
			btnGetGemsTouchComponent.SetInputEnabled(false);
			fuseGetGems.SetPause(true);
		} else {
			// apply pivots
			btnGetGemsPivotFree.SetActive(true);
			btnGetGemsPivotTimerLock.SetActive(false);
			
			// apply button sprites
			srVideoRewardButton.sprite = sprOrangeButton;

			// timer
			doProcessVideoRewardTimer = false;

			// touch & fuse
			btnGetGemsTouchComponent.SetInputEnabled(true);
			fuseGetGems.SetPause(false);
		}
	}

	public void ProcessVideoRewardTimer()
	{
		// span goes negative once the target passes, which sends control back to
		// UpdateVideoRewardState to unlock the button and stop the timer. Minutes and Seconds are
		// components of the span, so 125 seconds left shows 02:05, and so does 3725 seconds,
		// because hours are not shown.
		TimeSpan span = videoRewardTimer.Subtract (DateTime.Now);

		// check video reward state once the timer has run out
		if (span.TotalSeconds < 0.0) 
		{
			UpdateVideoRewardState();
		} 
		else 
		{
			txtGetGemsTimer.text = span.Minutes.ToString ("00") + ":" + span.Seconds.ToString ("00");
		}
	}
	
}
