/*
 * Acts as a timer: after an optional start delay and then fuseDelay seconds, it runs every action
 * in fuseAction, either emitting emmitCount particles or calling ScaleIn on the scaler. Start
 * picks the first phase. Update then moves between STATE_DELAY and STATE_FUSE_BURN, carrying
 * leftover time across phases. Without loop it fires once and disables itself. With loop, each
 * firing is followed by a wait of loopDelay plus a random 0..randomDelayRange, then another
 * fuseDelay.
 */
using UnityEngine;

public class clMenuFuse : MonoBehaviour {
	
	public enum eACTION {
		EMIT_PARTICLE,
		SCALE_IN_TRIGGER
	}

	
	public enum eSTATE {
		STATE_DELAY,
		STATE_FUSE_BURN,
		STATE_DEAD = 333
	}
	
	[Header("Particles")]
	public ParticleSystem particle;
	
	[Header("Menu Scaler")]
	public clMenuScaler scalerComponent;
	
	[Header("Fuse Settings")]
	public eACTION[] fuseAction;

	public int emmitCount = 1;
	public float fuseDelay = 1.0f;
	public float startDelay = 0.0f;
	public float randomDelayRange;
	public float loopDelay = 1.0f;
	public bool loop;

	//LIVE
	[Header("State Variables")]
	public eSTATE currentState;
	public bool isPaused;
	public float elapsedTime;
	public float targetTime;
	
	void Start () {
		if(fuseAction.Length == 0){
			Debug.Log("ERROR: Fuse action list length is zero on object: " + gameObject.name);
		}
		
		// With both delays at zero, the actions fire during Start itself.
		if(startDelay == 0.0f){
			if(fuseDelay == 0){
				ExecuteAction();
				if(loop == false){
					currentState = eSTATE.STATE_DEAD;
					enabled = false;
				}
				else {
					targetTime = loopDelay;
					if(randomDelayRange != 0){
						targetTime += Random.Range(0.0f, randomDelayRange);
					}
					currentState = eSTATE.STATE_DELAY;
				}
			}
			else {
				targetTime = fuseDelay;
				currentState = eSTATE.STATE_FUSE_BURN;
			}
		}
		else {
			targetTime = startDelay;
			currentState = eSTATE.STATE_DELAY;		
		}
		
		elapsedTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
	// Pausing freezes elapsedTime, so the countdown resumes where it stopped.
	if(isPaused) //Bypass if we are paused
		return;
		
		switch(currentState){
		case eSTATE.STATE_DELAY:
			elapsedTime += Time.deltaTime;
			
			if(elapsedTime >= targetTime){
				// Keeps the overshoot, so frame time beyond the target counts toward the burn.
				elapsedTime -= targetTime;
				targetTime = fuseDelay;
				
				currentState = eSTATE.STATE_FUSE_BURN;
			}
			break;
			
		case eSTATE.STATE_FUSE_BURN:
			elapsedTime += Time.deltaTime;
			
			if(elapsedTime >= targetTime){
				ExecuteAction();
				
				if(loop == false){
					currentState = eSTATE.STATE_DEAD;
					enabled = false;
				}
				else{
					elapsedTime -= targetTime;
					
					// With no loop delay at all, the fuse stays in STATE_FUSE_BURN and refires
					// every fuseDelay seconds. Example: fuseDelay 1, loopDelay 2 and
					// randomDelayRange 0.5 give 2 to 2.5 s of delay, then 1 s of burn, per cycle.
					if(loopDelay == 0 && randomDelayRange == 0){
						targetTime = fuseDelay;
					}
					else {
						targetTime = loopDelay;
						if (randomDelayRange != 0) {
							targetTime += Random.Range(0.0f,randomDelayRange);
						}
						
						currentState = eSTATE.STATE_DELAY;
					}
				}
			}
			break;
		}
	}
	
	public void ExecuteAction(){
		for(int i = 0; i < fuseAction.Length; i++){
			switch(fuseAction[i]){
				case eACTION.EMIT_PARTICLE:
					particle.Emit(emmitCount);
					break;
					
				case eACTION.SCALE_IN_TRIGGER:
					scalerComponent.ScaleIn();
					break;
				}
		}
	}

	public void SetPause(bool value){
		isPaused = value;
	}
}
