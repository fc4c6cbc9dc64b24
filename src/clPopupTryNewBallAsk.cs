/*
 * Ask-to-try-a-ball popup. Start plays a prompt sound, paints the ball with the material at the
 * static showcase index, hides the buttons and sets the localized caption and button text. One
 * second later, Update springs both side pivots into view and re-enables the buttons. It then sets
 * elapsedTime to -1 so it does nothing more.
 */
using UnityEngine;

public class clPopupTryNewBallAsk : clPopup {

	[Header("Pivots")]
	public clMenuPositionComponent pivotLeft;
	public clMenuPositionComponent pivotRight;

	[Header("Text")]
	public TextMesh txtCaption;
	public TextMesh txtBtnYes;
	
	[Header("Components")]
	public clMenuTouchComponent buttonA;
	public clMenuTouchComponent buttonB;
	
	[Header("Renderers")]
	public GameObject ball;
	
	[Header("Buttons")]
	public GameObject[] buttonsToActivate;

	private float elapsedTime;

	/// <summary>
	/// Must be set to a valid index into playerMaterials before Start runs, because Start uses it
	/// directly as an array index.
	/// </summary>
	public static int BallToBeShowcasedIndex = -1;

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
	
		elapsedTime=0.0f;
		txtCaption.text = clLocStrings.cLST_POPUP_TRY_NEW_BALL_ASK[clGameData.pLocalization.pLanguageIdx];
		txtCaption.transform.localScale = clLocStrings.cLVEC_LST_POPUP_TRY_NEW_BALL_ASK[clGameData.pLocalization.pLanguageIdx];
		txtBtnYes.text = clLocStrings.cLST_POPUP_TRY_NEW_BALL_YES[clGameData.pLocalization.pLanguageIdx];

	}


	/// <summary>
	/// Buttons A and B carry their notification names plus this popup's id as a string.
	/// </summary>
	public override void SetButtonANotification (string notificationName) {
		buttonA.touchUpNotification = notificationName;
		buttonA.touchNotificationHash = popupID.ToString();
	}
	
	public override void SetButtonBNotification (string notificationName) {
		buttonB.touchUpNotification = notificationName;
		buttonB.touchNotificationHash = popupID.ToString();
	}


	void Awake(){
	}

	
	public override void WillCleanup () {
	}


	public void Update(){

		// A negative value marks the reveal as done, so the timer stops advancing.
		if (elapsedTime < 0.0f) {
			return;}

		elapsedTime += Time.deltaTime;
		if (elapsedTime > 1.0f)	{
			pivotLeft.SpringToShowingPosition (0.0f);
			pivotRight.SpringToShowingPosition (0.0f);
			Enable_Ok_Btn ();
			elapsedTime = -1.0f;
		}
	}
	
	public void Enable_Ok_Btn(){
		for (int i = 0; i < buttonsToActivate.Length; i++) {
			buttonsToActivate[i].SetActive(true);
		}
	}

}
