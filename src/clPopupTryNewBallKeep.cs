/*
 * Offers to keep a trial ball by watching a rewarded video. Start shows the ball at the static
 * showcase index, sets the localized text and registers six notification handlers; WillCleanup
 * removes them and resets the index. The button and ad handlers only set flags. Update consumes
 * those flags in STATE_IDLE, either unlocking and selecting the ball or just exiting. In both
 * paths it calls the engine's TryNewBallPopUpClosed and then asks the popup manager to dismiss the
 * popup.
 */
using UnityEngine;

public class clPopupTryNewBallKeep : clPopup {
	
    const int cBTN_CLOSE 				= 0;
    const int cBTN_UNLOCK 				= 1;	
	
	[Header("Pivots")]
	public clMenuPositionComponent pivotLeft;
	public clMenuPositionComponent pivotRight;
	[Header("Particles")]
	public Transform confetiPivot;
	
	[Header("Text")]
	public TextMesh txtCaption;
	public TextMesh txtBtnYes;
	
	[Header("Components")]
	public clMenuTouchComponent buttonA;
	
	[Header("Renderers")]
	public GameObject ball;

	[Header("Buttons")]
	public GameObject[] buttonsToActivate;

	
	[Header("Touch Componenets")]
	public clMenuTouchComponent[] tcButtons;
	
	private float elapsedTime;
	/// <summary>
	/// Read in Start for the ball material and in the unlock path as the product and shop index.
	/// WillCleanup resets it to -1.
	/// </summary>
	public static int BallToBeShowcasedIndex = -1;
	
	
	[Header("State Control")]
	public int currentState;
	
	private const int STATE_WAIT_ENTER 					= 0;
	private const int STATE_IDLE 						= 1;
	private const int STATE_WAIT_UNLOCK_EXIT			= 2;
	private const int STATE_WAIT_JUST_EXIT				= 3;
	private const int STATE_DEAD 						= 333;
	
	
	/// <summary>
	/// Ensures the engine is warned only once during the unlock exit.
	/// </summary>
	private bool hasWarnedEngine;
    /// <summary>
    /// Set by the close and reward handlers and cleared by Update. Because they are only read in
    /// STATE_IDLE, a flag raised earlier waits until the entry delay ends.
    /// </summary>
    private bool unlockAndExitFlag;
    private bool unlockOnExit;
    /// <summary>
    /// Holds the id of the please-wait popup so the video callbacks can dismiss it.
    /// </summary>
    private int videoRewardWaitPopup_ID;


	void Start ()
	{
		if(pivot == null)
		{
			Debug.Log("ERROR: Null components found on popup: "+gameObject.name);
		}
		
		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PROMPT_TRY_NEW_BALL);
		
		ball.GetComponent<Renderer>().material = clThemeManager.GetInstance().playerMaterials[BallToBeShowcasedIndex];

		for (int i=0; i<buttonsToActivate.Length; i++) {
			buttonsToActivate [i].SetActive (false);
		}

		elapsedTime = 0f;
		txtCaption.text = clLocStrings.cLST_POPUP_TRY_NEW_BALL_KEEP[clGameData.pLocalization.pLanguageIdx];
		txtBtnYes.text = clLocStrings.cLST_POPUP_TRY_NEW_BALL_UNLOCK[clGameData.pLocalization.pLanguageIdx];
		txtBtnYes.transform.localScale = clLocStrings.cLVEC_LST_POPUP_TRY_NEW_BALL_UNLOCK[clGameData.pLocalization.pLanguageIdx];
		
		clNotificationCenter.AddObserver(this,"NTF_BTN_TRY_NEW_BALL_CLOSE");
		clNotificationCenter.AddObserver(this,"NTF_BTN_TRY_NEW_BALL_KEEP");
		clNotificationCenter.AddObserver(this,"NTF_KEEP_BALL_REENABLE_BUTTONS");
		
		clNotificationCenter.AddObserver(this,"NTF_POPUP_KEEP_BALL_INCENTIVISED_REWARD_COMPLETE");
		clNotificationCenter.AddObserver(this,"NTF_POPUP_KEEP_BALL_INCENTIVISED_VIDEO_AVAILABLE");
		clNotificationCenter.AddObserver(this,"NTF_POPUP_KEEP_BALL_INCENTIVISED_VIDEO_FAILED");
		
		
		currentState = STATE_WAIT_ENTER;
	}

	
    public override void WillCleanup () {
		 clNotificationCenter.RemoveObserver(this,"NTF_BTN_TRY_NEW_BALL_KEEP");
		 clNotificationCenter.RemoveObserver(this,"NTF_BTN_TRY_NEW_BALL_CLOSE");
		 clNotificationCenter.RemoveObserver(this,"NTF_KEEP_BALL_REENABLE_BUTTONS");
		
		 clNotificationCenter.RemoveObserver(this,"NTF_POPUP_KEEP_BALL_INCENTIVISED_REWARD_COMPLETE");
		 clNotificationCenter.RemoveObserver(this,"NTF_POPUP_KEEP_BALL_INCENTIVISED_VIDEO_AVAILABLE");
		 clNotificationCenter.RemoveObserver(this,"NTF_POPUP_KEEP_BALL_INCENTIVISED_VIDEO_FAILED");
		
		BallToBeShowcasedIndex = -1;
	}


	public void Update(){
		
		switch (currentState) {
			case STATE_WAIT_ENTER:
				elapsedTime += Time.deltaTime;
				if (elapsedTime > 1.0f)	{
					pivotLeft.SpringToShowingPosition (0.0f);
					pivotRight.SpringToShowingPosition (0.0f);
					Enable_Buttons();
					currentState = STATE_IDLE;
				}
				break;
			case STATE_IDLE:
				// Unlock path: silently unlocks and selects the ball, swaps the caption and fires
				// confetti. Close path: warns the engine at once and leaves after 0.5 seconds.
				if (unlockAndExitFlag == true){
					unlockAndExitFlag = false; 
					if (unlockOnExit == true){
						clSubShop.SilentUnlockProductByID(BallToBeShowcasedIndex);
						clGameRefs.pProfileManager.mSetShopIndex(BallToBeShowcasedIndex);
						
						hasWarnedEngine = false;
						elapsedTime=0f;
						currentState = STATE_WAIT_UNLOCK_EXIT;
						txtCaption.text = clLocStrings.cLST_POPUP_TRY_NEW_BALL_NEW_BALL_UNLOCKED[clGameData.pLocalization.pLanguageIdx];
						txtCaption.transform.localScale = clLocStrings.cLVEC_LST_POPUP_TRY_NEW_BALL_NEW_BALL_UNLOCKED[clGameData.pLocalization.pLanguageIdx];
						
						mFireParticle("UnlockConfeti", confetiPivot.position, false);
						clGameRefs.pSoundManager.mPlaySound( clGameDefs.cSOUND_UNLOCK_PLAYER ); // Awww Yeah Sound!!!!
					}else{						
						WarnEngine();
						elapsedTime=0f;
						currentState = STATE_WAIT_JUST_EXIT;
					}
				}
				break;
			case STATE_WAIT_UNLOCK_EXIT:
				elapsedTime += Time.deltaTime;
				
				// During the unlock exit, the engine is warned at 1.25 seconds, and the popup is
				// dismissed at 2 seconds.
				if (hasWarnedEngine == false){
					if (elapsedTime > 1.25f){
						hasWarnedEngine = true;
						WarnEngine();
					}
				}
					
				// The state becomes STATE_DEAD before the dismissal request, and that state has no
				// case, so Update goes idle.
				if (elapsedTime > 2.0f)	{
					currentState = STATE_DEAD;
					FinalizeExitPopup();
				}
				break;
			case STATE_WAIT_JUST_EXIT:
				elapsedTime += Time.deltaTime;
				if (elapsedTime > 0.5f)	{
					currentState = STATE_DEAD;
					FinalizeExitPopup();
				}
				break;
			}
	}
	
	
	void WarnEngine(){
		clGameRefs.pEngine.pScript.TryNewBallPopUpClosed();
	}
	
	void FinalizeExitPopup(){
		clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp(popupID,false);
	}
	

	public void Enable_Buttons(){
		for (int i = 0; i < buttonsToActivate.Length; i++) {
			buttonsToActivate[i].SetActive(true);
		}
	}
	
	public void Disable_Buttons(){
		for (int i = 0; i < buttonsToActivate.Length; i++) {
			buttonsToActivate[i].SetActive(false);
		}
	}

	public void NTF_KEEP_BALL_REENABLE_BUTTONS(){
		Enable_Buttons();
	}

	/// <summary>
	/// The loop is bounded by buttonsToActivate.Length but indexes tcButtons, so tcButtons needs at
	/// least that many entries.
	/// </summary>
	public void NTF_BTN_TRY_NEW_BALL_CLOSE(){
		
		for (int i = 0; i < buttonsToActivate.Length; i++) {
			tcButtons[i].SetInputEnabled(false);
		}
		
		pivotLeft.SpringToHiddenPosition(0.0f);
		pivotRight.SpringToHiddenPosition(0.0f);
		unlockOnExit = false;
		unlockAndExitFlag = true;
	}


	public void NTF_BTN_TRY_NEW_BALL_KEEP(){
		
		// With no connection, this returns before any wait popup or video request, and the buttons
		// stay enabled.
		if (clSubMain.VerifyInternetWithFeedbackPopup() == false){
			return;
		}
		
		videoRewardWaitPopup_ID = clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons(clPopupManager.POPUP_ID_NO_BUTTONS_SPINNER , 
			clLocStrings.cLST_POPUP_TITLE_FREE_STARS[clGameData.pLocalization.pLanguageIdx],
			clLocStrings.cLST_POPUP_MSG_PLEASE_WAIT[clGameData.pLocalization.pLanguageIdx],
			string.Empty,
			false,
			0.0f,
			true);
		
		Disable_Buttons();
		// The three names are the observers registered in Start. They become the callbacks for
		// video available, reward complete and video failed.
		clGameRefs.pAdManager.mRequestVideo("NTF_POPUP_KEEP_BALL_INCENTIVISED_VIDEO_AVAILABLE","NTF_POPUP_KEEP_BALL_INCENTIVISED_REWARD_COMPLETE","NTF_POPUP_KEEP_BALL_INCENTIVISED_VIDEO_FAILED");
		}

    public void KillVideoRewardPopup(){
		clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp(videoRewardWaitPopup_ID,false);
    }

	
    public void NTF_POPUP_KEEP_BALL_INCENTIVISED_VIDEO_AVAILABLE(){
		KillVideoRewardPopup();
		// Even after the available callback, the video may not be loaded. In that case an error
		// popup appears, and its OK button posts NTF_KEEP_BALL_REENABLE_BUTTONS to restore the
		// hidden buttons.
		if (clGameRefs.pAdManager.mIsVideoLoaded() == true){
			clGameRefs.pAdManager.mShowVideo();
		}else{
			
			clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_OK_A , 
				clLocStrings.cLST_POPUP_TITLE_OOPS[clGameData.pLocalization.pLanguageIdx],
				clLocStrings.cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER[clGameData.pLocalization.pLanguageIdx],
				clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx],
				"NTF_KEEP_BALL_REENABLE_BUTTONS",
				true);
		}
	}
	
    public void NTF_POPUP_KEEP_BALL_INCENTIVISED_VIDEO_FAILED(){
		KillVideoRewardPopup();
		
		
		clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_OK_A , 
			clLocStrings.cLST_POPUP_TITLE_OOPS[clGameData.pLocalization.pLanguageIdx],
			clLocStrings.cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER[clGameData.pLocalization.pLanguageIdx],
			clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx],
			"NTF_KEEP_BALL_REENABLE_BUTTONS",
			true);
	}

    /// <summary>
    /// Both flags are set, so the next Update in STATE_IDLE takes the unlock path.
    /// </summary>
    public void NTF_POPUP_KEEP_BALL_INCENTIVISED_REWARD_COMPLETE(){
		Disable_Buttons();
		unlockAndExitFlag = true;
		unlockOnExit = true;
    }

		
	protected void mFireParticle(string aParticle,Vector3 aPosition, bool aLocal )
	{
		// Since local is always true, a true aLocal sets localPosition and a false one sets world
		// position. The spawned object is not parented.
		bool local = true;
		if(aParticle.Length > 0){
			string particleSource = "Particles/PAR_"+aParticle;
			GameObject o = Instantiate(Resources.Load(particleSource)) as GameObject;
			if(o != null){
				o.name = aParticle;
				if (!aLocal){
					o.transform.position = aPosition;
				}else{
					if (aLocal == local){
						o.transform.localPosition = aPosition;					
					}
				}
			}
		}
	}
}
