/*
 * Runs a game-over card that offers to unlock the cheapest ball, in either category 0 (tokens) or
 * category 2 (jump points). UpdateUnlockState asks the profile manager for the cheapest product in
 * each category, first with false and then, when both return 0, with true. From the result it sets
 * productID, readyToUnlock and the button's look. Show raises a static flag so that the next
 * evaluation flips the category, and Refresh re-evaluates only while the card is not ready.
 * Tapping the button verifies the purchase, deducts the currency, marks the product owned, saves,
 * and posts popups and notifications.
 */
using UnityEngine;

public class clMenuCardUnlockBall : clMenuCard
{
	[Header("Root Pivot")]
	public GameObject rootPivot;	
	
	[Header("Button Components")]
	public clMenuTouchComponent tcBtnUnlockBall;
	
	[Header("Button Pivots")]
	public GameObject btnUnlockRegular;
	public GameObject btnUnlockSpecial;
	
	[Header("Button Sprites")]
	public SpriteRenderer srUnlockBallButton;
	
	[Header("Button Texts")]
	public TextMesh txtUnlockBall;
	public TextMesh txtProgress;
	
	[Header("Button Icons")]
	public GameObject icoRegularCurrency;
	public GameObject icoSpecialCurrency;
	
	[Header("Fuses")]
	public clMenuFuse fuseUnlockBall;
	
	[Header("Sprites")]
	public Sprite sprGreyButton;
	public Sprite sprOrangeButton;
	public Sprite sprBlueButton;
	
	[Header("Card Specific")]
	public int productID = 0;
	/// <summary>
	/// Static, so the chosen category carries across card instances; it only ever holds 0 or 2, and
	/// each flip swaps between those two values.
	/// </summary>
	public static int ballType = 2;
    /// <summary>
    /// Raised by Show and consumed by the next UpdateUnlockState that reaches the both-available or
    /// neither-available branch; the single-currency branch leaves it set.
    /// </summary>
    public static bool doInvertBallTypeNextTime = false;
	bool logOutput = false;
	/// <summary>
	/// True only when a lookup with false found a product; while it is true, Refresh skips
	/// re-evaluating, and a completed purchase clears it.
	/// </summary>
	private bool readyToUnlock = false;
	
	public override void		Setup()
	{
		clNotificationCenter.AddObserver(this, "NTF_BTN_UNLOCK_BALL");
		// The state is evaluated right away, so the button reflects the profile before Show.
		UpdateUnlockState();
	}	
	
	public override void		CleanUp()
	{
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_UNLOCK_BALL");
	}
	
	public override void		Show()
	{
		rootPivot.SetActive(true);
        doInvertBallTypeNextTime = true;
	}
	
	public override void		Hide()
	{
		rootPivot.SetActive(false);
	}

	public override void		Refresh()
	{	
		// Once the card has disabled itself, it has unregistered and hidden, so refreshing is
		// skipped.
		if(selfDisable)
		{
			if(logOutput) Debug.Log("Refresh Quit... Self disabled");
			return;
		}
					
		if(!readyToUnlock)
		{
			if(logOutput) Debug.Log("Refreshing...");	
			UpdateUnlockState();
		}
		else
		{
			if(logOutput) Debug.Log("Refreshing bypassed; already ready to unlock.");	
		}
	}
	
	public override void		SetInputEnable(bool state)
	{
		isInputEnabled			= state;
	}
	
	#region PUBLIC METHODS
	public bool			IsReadyToUnlockBall()
	{
		return readyToUnlock;
	}
	#endregion
	
	#region PRIVATE METHODS
	private void			UpdateUnlockState()
	{
		if(logOutput) Debug.Log("UpdateUnlockState...");
		// A return of 0 is treated as no product for that category, so product ID 0 is never
		// offered.
		int cheapestRegular = clGameRefs.pProfileManager.mGetCheapestProductForPurchase(0, false);
		int cheapestSpecial = clGameRefs.pProfileManager.mGetCheapestProductForPurchase(2, false);
		// There IS at least one product to buy
		if(cheapestRegular != 0 && cheapestSpecial != 0)
		{
            // Example: with ballType 2 and the flag set, ballType becomes 0, so this card offers
            // the cheapest regular ball.
            if (doInvertBallTypeNextTime)
            {
                doInvertBallTypeNextTime = false;
                ballType = (ballType == 0) ? 2 : 0;
            }
			productID = (ballType == 0) ? cheapestRegular : cheapestSpecial;
			readyToUnlock = true;
			if(logOutput) Debug.Log("...Both available to unlock; selected product id: " + productID + " cat : " + ((ballType == 0) ? "regular" : "special"));
		}
		// There is NO product to buy by one currency, YET there are still unlockable balls available!
		else if(cheapestRegular == 0 && cheapestSpecial == 0)
		{
			if(logOutput) Debug.Log("...Neither available, trying without budget...");
            if (doInvertBallTypeNextTime)
            {
                doInvertBallTypeNextTime = false;
                ballType = (ballType == 0) ? 2 : 0;
            }
            // Neither category is affordable, so the button is greyed and shows progress toward a
            // product. If the chosen category has none left, the other one is tried, and if
            // neither has any, the card disables itself and unregisters.
            readyToUnlock = false;		
			productID = clGameRefs.pProfileManager.mGetCheapestProductForPurchase(ballType, true);
			if(productID == 0)
			{
				ballType = (ballType == 0) ? 2 : 0;
				productID = clGameRefs.pProfileManager.mGetCheapestProductForPurchase(ballType, true);
				if(productID == 0)
				{
					if(logOutput) Debug.Log("...No more balls, self-disable!");
					selfDisable = true;
					rootPivot.SetActive(false);
					CleanUp();
					return;
				}
				else
				{
					if(logOutput) Debug.Log("...selected product id: " + productID + " cat : " + ((ballType == 0) ? "regular" : "special"));
				}
			}
			else
			{
				if(logOutput) Debug.Log("...selected product id: " + productID + " cat : " + ((ballType == 0) ? "regular" : "special"));
			}
		}
		// Only one currency is available
		else
		{
			// Only one category returned a product, so ballType is forced to that category
			// whatever the alternation flag says.
			if(cheapestRegular != 0)
			{
				ballType = 0;
				productID = cheapestRegular;
				if(logOutput) Debug.Log("...selected product id: " + productID + " cat : " + ((ballType == 0) ? "regular" : "special"));
			}
			else
			{
				ballType = 2;
				productID = cheapestSpecial;
				if(logOutput) Debug.Log("...selected product id: " + productID + " cat : " + ((ballType == 0) ? "regular" : "special"));
			}
			readyToUnlock = true;
		}
		
		// Apply to button
		if(readyToUnlock)
		{
			// Change the graphics of the button to Ready State
			srUnlockBallButton.sprite = sprOrangeButton;		
			// Enabled the oh so tempting trigger
			tcBtnUnlockBall.SetInputEnabled(true);
			fuseUnlockBall.SetPause(false);
		}
		else
		{
			// Change the graphics of the button to Not Ready State
			srUnlockBallButton.sprite = sprGreyButton;
			// Disable the trigger so that player can't take a wack till he's ready...
			tcBtnUnlockBall.SetInputEnabled(false);
			fuseUnlockBall.SetPause(true);
		}
		
		if(ballType == 0) // Tokens are for regular
		{
			btnUnlockRegular.SetActive(true);
			btnUnlockSpecial.SetActive(false);
			icoRegularCurrency.SetActive(true);
			icoSpecialCurrency.SetActive(false);
			txtUnlockBall.text = clLocStrings.cLST_CARD_UNLOCK_GET_REGULAR_BALL[clGameData.pLocalization.pLanguageIdx];
			// Progress reads owned/cost: the token count is kilo-formatted and the cost is shown
			// raw, while the special branch formats both numbers.
			txtProgress.text = clAuxFunctions.mGetNumberInKiloFormat(clGameRefs.pProfileManager.mGetShopTokens()) + "/" + clSubShop.cProductMetaData[productID].cost;
		}		
		else // Jump points are for special
		{
			btnUnlockRegular.SetActive(false);
			btnUnlockSpecial.SetActive(true);
			icoRegularCurrency.SetActive(false);
			icoSpecialCurrency.SetActive(true);
			txtUnlockBall.text = clLocStrings.cLST_CARD_UNLOCK_GET_SPECIAL_BALL[clGameData.pLocalization.pLanguageIdx];
			txtUnlockBall.transform.localScale = clLocStrings.cLVEC_LST_CARD_UNLOCK_GET_SPECIAL_BALL[clGameData.pLocalization.pLanguageIdx];
			txtProgress.text = clAuxFunctions.mGetNumberInKiloFormat(clGameRefs.pProfileManager.mGetShopJumpPoints()) + "/" + clAuxFunctions.mGetNumberInKiloFormat(clSubShop.cProductMetaData[productID].cost);
		}
		
		if(productID == 0) Debug.Log("ERROR: if product id is zero, it should never reach this point!");
	}
	#endregion
	
	#region NOTIFICATIONS
	public void NTF_BTN_UNLOCK_BALL()
	{
		if(logOutput) Debug.Log("Card Unlock ball");
		if(!isInputEnabled) return;
		// Blocks a purchase when no product was selected, such as after the self-disable path.
		if(productID == 0) { Debug.Log("ERROR: Can't unlock with product id == 0!"); return; }					
		
		// Verification correct - unlock!
		if(clSubShop.VerifyPlayerCanPurchaseProduct(productID))
		{
			// Disable this card
			clNotificationCenter.PostNotification(this, "NTF_GAME_OVER_CARD_START");
			
			// Get the shopdata
			clProfileManagerDefs.stShop sdata = clGameRefs.pProfileManager.mGetShopData();		
			
			// Handle currency
			switch(clSubShop.cProductMetaData[productID].category)
			{
			case 0:
				// Deduce shop points
				sdata.pTokens -= clSubShop.cProductMetaData[productID].cost;
				// Clamps the balance at zero if the cost was larger than the balance held.
				if(sdata.pTokens < 0)
				{
					sdata.pTokens = 0;
					Debug.Log("Shop tokens were to be lower than zero?!?");
				}
				break;
			case 2:
				// Deduce shop points
				sdata.pJumpPoints -= clSubShop.cProductMetaData[productID].cost;
				if(sdata.pJumpPoints < 0)
				{
					sdata.pJumpPoints = 0;
					Debug.Log("Shop jump points were to be lower than zero?!?");
				}
				break;
			default:
				Debug.Log("ERROR : Invalid category for gameover unlock");
				break;
			}
			
			// Adjust the unlock status
			sdata.pProduct[productID] = true;
			sdata.pIndex			 = productID;
            clPopupFunnyUnlock.BallToBeUnlockedIndex = productID;
			// Save all changes to shop
			clGameRefs.pProfileManager.mSetShopData(sdata);
			clGameRefs.pProfileManager.mSaveData();				
			
			// If in shop screen - update entire UI
			if(clGameRefs.pMenuManager.pScript.activeSubMenuIndex == clMenuManager.SUB_IDX_GAME_OVER)
			{
                clNotificationCenter.PostNotification(this, "NTF_GLITCH_SNAP_HIDE_PIVOTS");
			}			
			
			// Display Victory Try New Ball Popup
			clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_UNLOCK_CHAR, clLocStrings.cLST_POPUP_TITLE_CONGRATULATIONS[clGameData.pLocalization.pLanguageIdx], 
			                                                             string.Empty, 
			                                                             clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], 
			                                                             "NTF_GAME_OVER_UNLOCKED_BALL", 
			                                                             false);

            clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_CHAR_UNLOCK, 1, null);

            // Clearing this lets the next Refresh look for the next ball to offer.
            readyToUnlock = false;
            clSubMain.DelayTryNewBallCounter();                    
		}
		else
		{
			Debug.Log("ERROR: Unable to validate purchase of product id : " + productID);
		}
	}
	#endregion
}
