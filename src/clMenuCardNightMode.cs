/*
 * Runs a card that toggles the night mode setting stored in the profile and redraws its icon and
 * label from that stored value. A static counter counts Setup calls, and from the fifth one on,
 * the card reports it is ready to show on game over. Show resets both the counter and the flag.
 */
using UnityEngine;

public class clMenuCardNightMode : clMenuCard 
{
	public const int cSHOW_ON_GAMEOVER_TARGET_COUNT = 5;

	// Components
	[Header("Root Pivot")]
	public GameObject   rootPivot;

	[Header("Button Components")]
	public clMenuTouchComponent tcBtnSwitchMode;

	[Header("Button Texts")]
	public TextMesh	    txtCurrentMode;

	[Header("Button Icons")]
	public SpriteRenderer	icoNightMode;

	[Header("Sprites")]
	public Sprite	sprNightMode;
	public Sprite	sprBrightMode;

	// Values
	private static int enableRunCounter = 0;
	private bool readyToShowOnGameOver;

	public override void Setup ()
	{
		clNotificationCenter.AddObserver(this, "NTF_BTN_NIGHTMODE");

		enableRunCounter++;

		// Example: Setups 1 to 4 give false and the fifth gives true. After a Show, the counter is
		// back at 0, so five more Setups are needed.
		if(enableRunCounter < cSHOW_ON_GAMEOVER_TARGET_COUNT)
		{
			readyToShowOnGameOver = false;
		}

		else
		{
			readyToShowOnGameOver = true;
		}

		UpdateNightModeVisuals();
	}

	public override void CleanUp ()
	{
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_NIGHTMODE");
	}

	public override void Show ()
	{
		rootPivot.SetActive (true);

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

	public void NTF_BTN_NIGHTMODE()
	{
		if(!isInputEnabled) return;

		bool currentNightModeStatus = clGameRefs.pProfileManager.mGetNightMode();
		// Writes the flipped value, then redraws from the value read back from the profile.
		clGameRefs.pProfileManager.mSetNightMode(!currentNightModeStatus);

		UpdateNightModeVisuals();
	}

	public void UpdateNightModeVisuals()
	{
		bool currentNightModeStatus = clGameRefs.pProfileManager.mGetNightMode();
		// When night mode is off, the night-mode sprite and text are shown, which is the mode a
		// tap switches to.
		if(!currentNightModeStatus)
		{
			icoNightMode.sprite = sprNightMode;
			txtCurrentMode.text = clLocStrings.cLST_CARD_NIGHT_MODE [clGameData.pLocalization.pLanguageIdx];
		}
		else
		{
			icoNightMode.sprite = sprBrightMode;
			txtCurrentMode.text = clLocStrings.cLST_CARD_BRIGHT 	[clGameData.pLocalization.pLanguageIdx];

		}
	}

	public bool IsReadyToShowOnGameOver()
	{
		return readyToShowOnGameOver;
	}
}
