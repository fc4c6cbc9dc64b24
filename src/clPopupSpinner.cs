/*
 * Runs a prize-wheel popup. Start hides the prizes, springs them back in, spaces their trigger
 * angles 45 degrees apart and rolls a random spin force. Update then steps through a state
 * machine: after one second it shows the hand and waits for the NTF_START_SPINNER notification. It
 * then spins the needle with a force that decays every frame, highlighting and sounding each prize
 * the needle crosses. When the needle stops, it pays out a currency prize, waits two seconds,
 * dismisses itself and posts any queued static notification.
 */
using UnityEngine;

public class clPopupSpinner : clPopup {

	/// <summary>
	/// Static, so it is shared by every spinner instance. The wait-and-exit state posts it once
	/// after dismissal and then resets it to empty, so a later spinner does not repeat it.
	/// </summary>
	public static string notificationAfterPopupClose = string.Empty;

	public const int STATE_BRING_IN_PRIZES = 0;
	public const int STATE_WAIT_INPUT = 1;
	public const int STATE_SPINNING = 2;
	public const int STATE_PRIZE_SELECT = 3;
	public const int STATE_WAIT_AND_EXIT_EARNED_COINS = 4;
	/// <summary>
	/// Nothing in this class sets STATE_FINISHED. When it is set, Update dismisses the popup at
	/// once, with no payout and no queued notification.
	/// </summary>
	public const int STATE_FINISHED = 20;
	public const int STATE_DEAD = 333;

	
	[Header("Objects")]
	public GameObject handObject;
	public clSpinnerPrize[] prizeList;
	public GameObject needle;
	public TextMesh prizeMoneyText;
	public GameObject prizeMoneyIco;
	
	
	[Header("Components")]
	public clMenuColorFader handFader;
	public clMenuColorFader needleFader;
	public clMenuColorFader prizeMoneyTextFader;
	public clMenuColorFader prizeMoneyIcoFader;
	
	[Header("Variables")]
	public int currentState;
	public float elapsedTime;
	public float force;
	public float forceCap;
	public float drag;

	public float currentAngle;
	public int currentPrizeIndex;
	
	
	//sound variables
	float sndPrizeCapElapsedTime;
    int sndSpinLastNote;
    float sndAccForce;
    float sndNotchCapElasedTime;
    bool sndHasStoppedSpinLoop;
	

	void Start () {
		if(pivot == null)
		{
			Debug.Log("ERROR: Null components found on popup: "+gameObject.name);
		}
		
		clNotificationCenter.AddObserver(this, "NTF_START_SPINNER");
		
		handObject.gameObject.SetActive(false);
		needle.gameObject.SetActive(false);
		prizeMoneyText.gameObject.SetActive(false);
		prizeMoneyIco.gameObject.SetActive(false);
		
		HidePrizeList();
		SpringInPrizeList();

		// Prize i becomes active once the needle passes i*45 degrees, so index 3 starts at 135.
		for(int i = 0; i < prizeList.Length; i++)
			prizeList[i].activeAngle = i*45.0f;
		
		elapsedTime = 0.0f;
		currentState = STATE_BRING_IN_PRIZES;
		// Random.Range with int arguments excludes the upper bound, so the multiplier is 20 to 29
		// and the starting force is 7200 to 10440 degrees per second.
		force = 360.0f * (20 + Random.Range(0,10));
		// Rotation speed is clamped to this value while the raw force stays above it. A strong
		// roll therefore spins at top speed for longer rather than spinning faster.
		forceCap = 1600.0f;
		// Applied once per frame, so the slowdown depends on frame rate. From 7200, force falls
		// below the cap after about 60 frames and below 0.2 after about 414 frames.
		drag = 0.975f;
		currentAngle = 0.0f;
		
		//sound
		sndPrizeCapElapsedTime = 0.0f;
		sndSpinLastNote = 0;
		sndAccForce = 0.0f;
		sndNotchCapElasedTime = 0.0f;
		sndHasStoppedSpinLoop = false;
		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_SPIN_NOTCH);		
		
		currentPrizeIndex = 0;
	}
	
	public override void WillCleanup () {
		clNotificationCenter.RemoveObserver(this, "NTF_START_SPINNER");
	}


	/// <summary>
	/// Invoked by name through the notification center; Start registers the observer and
	/// WillCleanup removes it. It switches to STATE_SPINNING, so Update starts moving the needle on
	/// the next frame.
	/// </summary>
	public void NTF_START_SPINNER(){
		clMissionSystem.NotifyMissionEvent( clMissionDefs.MISSION_EVENT_PLAY_SPINNER, 1, null );
		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_SPIN_LOOP, true);
		mFireParticle("StartSpinner", Vector3.zero);			
		

		handObject.SetActive(false);
		needle.gameObject.SetActive(true);
		currentState = STATE_SPINNING;
	}
	
	public void Update () {

		switch(currentState){
		case STATE_BRING_IN_PRIZES:
			elapsedTime += Time.deltaTime;
			if(elapsedTime > 1.0f){
				handObject.gameObject.SetActive(true);
				handFader.SetFadedOut();
				handFader.FadeIn(false);
				currentState = STATE_WAIT_INPUT;
			}
			break;
		case STATE_WAIT_INPUT:
			break;
		case STATE_SPINNING:
			// The rotation for this frame uses the capped value, while the drag below always acts
			// on the raw force.
			float currentForce = (force < forceCap) ? force : forceCap;
			force *= drag;
			// Even when the force runs out, the rest of this case still rotates the needle for the
			// frame. Prize selection then happens on the next Update.
			if(force <= 0.2f){
				force = 0.0f;
				currentState = STATE_PRIZE_SELECT;
			}
			
			float newAngle = currentAngle + (currentForce*Time.deltaTime);
			// One subtraction is enough because a single frame at the cap moves only a few dozen
			// degrees.
			if(newAngle > 360)
				newAngle -= 360;
			// The angle is negated, so a growing currentAngle turns the needle in the negative z
			// direction.
			needle.transform.rotation = Quaternion.Euler(0, 0, -newAngle);
			currentAngle = newAngle;
			
			int newIndex = currentPrizeIndex;
			// Scans from the last prize down and takes the highest index whose activeAngle is
			// below the current angle. For example, 100 degrees gives index 2 (90). At exactly 0
			// nothing matches, so the previous index is kept.
			for(int i = prizeList.Length-1; i >= 0; i--)
			{
				if(currentAngle > prizeList[i].activeAngle)
				{
					newIndex = i;
					break;
				}
			}
			
			//BURST PARTICLE
			bool hasSwappedPosition = false;
			if(newIndex != currentPrizeIndex)
			{
				hasSwappedPosition = true;
				mFireParticle("PrizeFlash", prizeList[newIndex].gameObject.transform.position);
				// While the force is above the cap, the scale change snaps, because animated
				// scaling could not keep up. Below the cap, the old and new prizes animate out and
				// in.
				if(force > forceCap){
					prizeList[currentPrizeIndex].scalerComponent.SetScaledOut();
					prizeList[newIndex].scalerComponent.SetScaledIn();
				}
				else{
					prizeList[currentPrizeIndex].scalerComponent.ScaleOut(false);
					prizeList[newIndex].scalerComponent.ScaleIn(false);
				}
				currentPrizeIndex = newIndex;
			}
			
			
			
			
			// Cooldown on prize notes: 0.03 seconds while spinning fast and 0.02 seconds below the
			// cap. The notes cycle through NOTE_1 to NOTE_1+3.
			sndPrizeCapElapsedTime -= Time.deltaTime;
			if(hasSwappedPosition && sndPrizeCapElapsedTime <= 0.0f){
				sndPrizeCapElapsedTime = (force > forceCap)? 0.03f : 0.02f;
				clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_SPIN_NOTE_1+sndSpinLastNote);						
				sndSpinLastNote++;
				if(sndSpinLastNote > 3)
					sndSpinLastNote = 0;
			}
			
			
			// Sums the applied force, so notch clicks come from distance travelled rather than
			// from prize changes.
			sndAccForce += currentForce;
			sndNotchCapElasedTime -= Time.deltaTime;

			// The looping spin sound is stopped only once, the first frame the force drops under
			// 300.
			if(!sndHasStoppedSpinLoop && force < 300.0f){
				clGameRefs.pSoundManager.mStopSound(clGameDefs.cSOUND_SPIN_LOOP);				
				sndHasStoppedSpinLoop = true;
			}
			
			// Below 300 force, a notch click plays when more than 60 units have accumulated and at
			// least 0.1 seconds have passed since the last click. Playing it resets both counters.
			if(force < 300.0f && sndAccForce > 60.0f && sndNotchCapElasedTime <= 0.0f)
			{
				sndNotchCapElasedTime = 0.1f;
				sndAccForce = 0.0f;
				clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_SPIN_NOTCH);						
			}
			break;
		case STATE_PRIZE_SELECT:
			// Every listed prize type moves on to STATE_WAIT_AND_EXIT_EARNED_COINS, so this block
			// runs for a single frame.
			needleFader.FadeOut(false);
			SpringOutPrizeList();
			clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_SPIN_WIN);						
			mFireParticle("StartSpinner", Vector3.zero);			

			switch(prizeList[currentPrizeIndex].prizeType)
			{
				case clSpinnerPrize.ePrizeType.CURRENCY:
					prizeMoneyText.text = "+" + prizeList[currentPrizeIndex].amount;
					prizeMoneyText.gameObject.SetActive(true);
					prizeMoneyIco.gameObject.SetActive(true);
					prizeMoneyTextFader.FadeIn(false);
					prizeMoneyIcoFader.FadeIn(false);
					elapsedTime = 0.0f;
					// Tokens are added and saved as soon as the prize is chosen, before the
					// two-second wait and the dismissal.
					clGameRefs.pProfileManager.mAddShopTokens(prizeList[currentPrizeIndex].amount);
					clGameRefs.pProfileManager.mSaveData();
					currentState = STATE_WAIT_AND_EXIT_EARNED_COINS;
					break;
				case clSpinnerPrize.ePrizeType.CHARACTER:
				case clSpinnerPrize.ePrizeType.CUSTOM:
				case clSpinnerPrize.ePrizeType.NONE:
					elapsedTime = 0.0f;
					currentState = STATE_WAIT_AND_EXIT_EARNED_COINS;
					break;
			}
			break;
			
		case STATE_WAIT_AND_EXIT_EARNED_COINS:
			elapsedTime += Time.deltaTime;
			// Two seconds after selection the popup is dismissed. STATE_DEAD has no case, so
			// Update does nothing from then on.
			if(elapsedTime > 2.0f){
				clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp(popupID,false);
				if(notificationAfterPopupClose != string.Empty)
					clNotificationCenter.PostNotification(this, notificationAfterPopupClose);
				notificationAfterPopupClose = string.Empty;
				currentState = STATE_DEAD;
			}
			break;
		case STATE_FINISHED:
			clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp(popupID,false);
			currentState = STATE_DEAD;
			break;
		}
	}
	
	public void HidePrizeList()
	{
		for(int i = 0; i < prizeList.Length; i++)
			prizeList[i].positionComponent.SnapToHiddenPosition();
	}
	
	public void SpringInPrizeList()
	{
		for(int i = 0; i < prizeList.Length; i++)
			prizeList[i].positionComponent.SpringToShowingPosition(i*0.05f);
	}
	
	public void SpringOutPrizeList()
	{
		for(int i = 0; i < prizeList.Length; i++)
			prizeList[i].positionComponent.SpringToHiddenPosition(0.0f);
	}
	


	/// <summary>
	/// Loads the prefab Particles/PAR_ plus the given name from Resources and spawns it at a world
	/// position under the playfield's particle folder. An empty name is ignored.
	/// </summary>
	protected void mFireParticle(string aParticle,Vector3 aPosition )
	{
		if(aParticle.Length > 0){
			string particleSource = "Particles/PAR_"+aParticle;
			GameObject o = Instantiate(Resources.Load(particleSource)) as GameObject;
			if(o != null){
				o.name = aParticle;
				o.transform.parent = clGameRefs.pPlayfield.pScript.mGetParentFolder(clGameDefs.cGAME_ELEMENT_PARTICLE);
				o.transform.position = aPosition;
			}
		}
	}
	
	
}
