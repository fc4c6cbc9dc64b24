/*
 * Runs a card that asks for a rating. During Setup it hides itself and drops its observer when the
 * profile reports a review, or when fewer than six Setups have run since the last Show. A tap
 * posts NTF_GAME_OVER_RATE_PRESSED before calling clSubMain.ExecuteRateApp.
 */
using UnityEngine;

public class clMenuCardRate : clMenuCard 
{
	public const int cSHOW_ON_GAMEOVER_TARGET_COUNT = 6;


	// Components
	[Header("Root Pivot")]
	public GameObject   rootPivot;

	[Header("Button Components")]
	public clMenuTouchComponent tcBtnRate;

	[Header("Texts")]
	public TextMesh		txtPleaseRate;

	// Values
	private static int enableRunCounter = 0;
	private bool readyToShowOnGameOver;


	public override void Setup ()
	{
		txtPleaseRate.text = clLocStrings.cLST_CARD_RATE_PLEASE_RATE [clGameData.pLocalization.pLanguageIdx];

		clNotificationCenter.AddObserver(this, "NTF_BTN_RATE");

		bool iShouldHide = false;

		if(clGameRefs.pProfileManager.mGetRateReview())
		{
			iShouldHide = true;
		}

		// Increments even when the card is already hidden for a review. Example: the sixth Setup
		// since the last Show passes this check.
		enableRunCounter++;
		if(enableRunCounter < cSHOW_ON_GAMEOVER_TARGET_COUNT)
		{
			iShouldHide = true;
		}

		if(iShouldHide)
		{
			readyToShowOnGameOver = false;
			selfDisable = true;
			rootPivot.SetActive(false);
			// Removes NTF_BTN_RATE right away, so a hidden card no longer reacts to the button
			// notification.
			CleanUp();
		}
		else
		{
			readyToShowOnGameOver = true;
		}
	}

	public override void CleanUp ()
	{
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_RATE");
	}

	public override void Show ()
	{
		rootPivot.SetActive (true);

		// Showing the card restarts the count, so six more Setups are needed before it is ready
		// again.
		enableRunCounter = 0;
		readyToShowOnGameOver = false;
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

	public void NTF_BTN_RATE()
	{
		if(!isInputEnabled) return;

		clNotificationCenter.PostNotification(this, "NTF_GAME_OVER_RATE_PRESSED");

		clSubMain.ExecuteRateApp ();
	}


	public bool IsReadyToShowOnGameOver()
	{
		return readyToShowOnGameOver;
	}
}
