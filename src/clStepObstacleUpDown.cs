/*
 * Drives one obstacle that only rises and sinks. It stays hidden until it is marked and the player
 * is within 20 units, then lifts out of the ground and stays still while visible. It awards a
 * point once the player has passed and sinks back when the player is beyond 28 units. Update first
 * runs a three-frame startup countdown that deactivates the object unless a grow request arrives,
 * then advances the hidden, grow, visible and shrink states set by Grow, Shrink and Hide. When
 * growing finishes, the materials switch from transparent to the theme's colour.
 */
using UnityEngine;

public class clStepObstacleUpDown : clStepObstacle {
  public const int STATE_HIDDEN 	= 0;
  public const int STATE_GROW 		= 1;
  public const int STATE_VISIBLE 	= 2;
  public const int STATE_SHRINK 	= 3;
  
  public Vector3 outPos;
  public Vector3 inPos;
  
  public MeshRenderer[] mr;
	public SpriteRenderer shadow;
  public BoxCollider theCollider;
  
  public int currentState;
  public float currentInterpolationValue;
  public Vector3 originalPlayerDir;

  /// <summary>
  /// Turns the collider on and starts a three-frame countdown, run by Update, that ends with the
  /// object deactivated unless MarkForGrow comes first.
  /// </summary>
  public override void SetupDelayedColliderDisable() {
    theCollider.enabled = true;
    delayedColliderDisableCounter = 3;		
  }
  
  void Start () {
    colorIndex = clThemeManager.GetInstance().GetColorForObstacleType(obstacleType);
    
    outPos = transform.localPosition;
  	// The hidden position is at x 0 and y -0.25 and keeps the placed z. Growing lerps from here to
  	// outPos.
  	inPos = new Vector3(0, -0.25f, outPos.z);
    currentInterpolationValue = 0;
    SetTransparent();
    markedForGrow = false;
    markedForDisable = false;
	hasGivenScore = false;
	
    if (!theCollider) theCollider = GetComponent<BoxCollider>();
    if (!theCollider) Debug.Log("ERROR: No box collider on obstacle: " + gameObject.name);    
	SetupDelayedColliderDisable();
	
    Hide();
  }

  void Update () {
    
    // A grow request cancels the countdown. Otherwise the third frame turns off the collider, the
    // component and the object, so a prepared obstacle that is never marked for growing stays
    // inactive.
    if (delayedColliderDisableCounter > 0) {
    	if (markedForGrow){
			delayedColliderDisableCounter = 0;
		}
		else {
			delayedColliderDisableCounter--;
			if (delayedColliderDisableCounter == 0){
				theCollider.enabled = false;
				enabled = false;
				gameObject.SetActive(false);
			}					
		}
   	}     
    
    switch (currentState){
      case STATE_HIDDEN:
        if (markedForGrow){
      		float distToPlayer = Vector3.Distance(clJumper.staticPlayerPosition, transform.position);
      		if (distToPlayer < 20){
	      		markedForGrow = false;
  	    		Grow();      			
  	    	}
      	}
      	else if (markedForDisable){
  	    	markedForDisable = false;
  	    	enabled = false;
      	}
        break;        
      case STATE_GROW:
        // The value rises by 3 per second, so the obstacle takes about a third of a second to rise
        // at scrollFactor 1.
        currentInterpolationValue += 3f * Time.deltaTime * clEngine.scrollFactor;  
        if (currentInterpolationValue >= 1){
          currentInterpolationValue = 1;
          currentState = STATE_VISIBLE;
          originalPlayerDir = transform.position - clJumper.staticPlayerPosition; 
          SetOpaque();
          smallestDistanceToPlayer = -1;
        }
        transform.localPosition = Vector3.Lerp(inPos, outPos, currentInterpolationValue);
        break;
      
      case STATE_VISIBLE:
      	float myDist = Vector3.Distance(clJumper.staticPlayerPosition, transform.position);
		    // The point is given once per appearance. Tracking starts within 10 units and keeps
		    // the falling minimum, and the first frame the distance does not fall awards the
		    // point. For distances 9, 5, 2, 4, the point comes at 4.
		    if (!hasGivenScore) {
		        if (smallestDistanceToPlayer < 0) { // check if not set yet
		            if (myDist < 10) {
		                smallestDistanceToPlayer = myDist;
		            }
		        }       
		        else {
		            if (myDist < smallestDistanceToPlayer) {
		                smallestDistanceToPlayer = myDist;
		            } else {
		                hasGivenScore = true;
		                clMaestro.IncreaseScore();
		                // An invincible player destroys the obstacle right after scoring, and the
		                // return skips this frame's shrink check.
		                if (clGameRefs.pEngine.pScript.jumper.isInvincible) {
		                    Explode();
		                    return;
		                }
		            }
		        }
		    }
        // The shrink distance of 28 is 8 beyond the grow distance of 20, so the obstacle does not
        // toggle near the edge.
        if (myDist > 28) Shrink();
        break;
      case STATE_SHRINK:
        // The value rises by 5 per second, so sinking takes about 0.2 s at scrollFactor 1.
        currentInterpolationValue += 5f * Time.deltaTime * clEngine.scrollFactor;  
        if (currentInterpolationValue >= 1){
          currentInterpolationValue = 1;
          currentState = STATE_HIDDEN;
		     for (int i=0;i<mr.Length;i++) mr[i].enabled = false;
         shadow.enabled = false;
         theCollider.enabled = false;
		     markedForGrow = false;
        }
        transform.localPosition = Vector3.Lerp(outPos, inPos, currentInterpolationValue);
        break;
    }
    
  }

  public override void Hide() {
    for (int i=0;i<mr.Length;i++) mr[i].enabled = false;
	shadow.enabled = false;
	// While the startup countdown runs, the collider stays on and the countdown turns it off.
	if (delayedColliderDisableCounter == 0) theCollider.enabled = false;
	currentState = STATE_HIDDEN; transform.localPosition = inPos;
	markedForGrow = false;
  }
      
  public void Grow (){ 
    for (int i=0;i<mr.Length;i++) mr[i].enabled = true;
    shadow.enabled = true;
    theCollider.enabled = true; hasGivenScore = false;
    clMaestro.obstacleVirtualScore++;
    // With a best score of 12, the 13th obstacle to grow gets the best-score locator.
    if (clMaestro.obstacleVirtualScore == clMaestro.currentBestScore + 1) {
        PlaceBestScoreLocator();
    }
    delayedColliderDisableCounter = 0; currentState = STATE_GROW; currentInterpolationValue = 0;
    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_BARRIER);
  }
  
  public void Shrink() {
    currentState = STATE_SHRINK; currentInterpolationValue = 0;
  }
  
  public override void MarkForGrow(){
  	markedForGrow = true;
	// Signal activation
	gameObject.SetActive(true);
  }
  
  public override void SetOpaque() { 
  	for (int i=0;i<mr.Length;i++){  		
  		// Only the first renderer gets the theme's opaque materials for this obstacle's colour;
  		// the rest keep the shared transparent material.
  		if (i==0) mr[i].materials = clThemeManager.GetInstance().obstacleOpaque[(int)colorIndex].matList;
  		else mr[i].materials = clGameRefs.pEngine.pScript.maestro.matObstacleTransparent;
  	}
    shadow.enabled = true;
  }
  
  public override void SetTransparent() { 
  	for (int i=0;i<mr.Length;i++) mr[i].materials = clGameRefs.pEngine.pScript.maestro.matObstacleTransparent;
    shadow.enabled = false;
  }

  public override void MarkForDisable() {
  	markedForDisable = true;
  }
  
  /// <summary>
  /// The mission event and the sound always fire. Only the STATIC_UP type is hidden and spawns its
  /// effect, and in head-start mode it gives the point if it has not scored yet.
  /// </summary>
  public override void Explode() {
  	clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_BREAK_OBSTACLE, 1, null);
    PlayExplosionSound();
    switch (obstacleType) {
      case eObstacleType.STATIC_UP:
        Hide ();
        mFireParticle("OBS_StaticUp", theCollider.transform.position, theCollider.transform.rotation);
        if (clGameRefs.pEngine.pScript.jumper.headStartMode && !hasGivenScore) clMaestro.IncreaseScore();
        break;
    }
  }
  
  public override void PlaceBestScoreLocator(){
      clGameRefs.pEngine.pScript.maestro.bestScoreLocator.Activate(transform);
  }

}
