/*
 * Drives one obstacle whose collider travels between two poses. It stays hidden until it is marked
 * and the player is near, then rises out of the ground, scores once the player has passed, and
 * sinks back when the player is far away. Update runs a four-state machine (hidden, grow, visible,
 * shrink), and Grow, Shrink and Hide set the state and the renderer and collider flags that Update
 * then advances. While the obstacle is visible, a clInterpolator moves the collider from its own
 * start pose toward the pose of the movePosObj marker, and can also rotate and scale it. The theme
 * manager must exist before Start, which reads the obstacle's colour index from it.
 */
using UnityEngine;

public class clStepObstacleMover : clStepObstacle {
  public float moveTime 	= 0.5f;
  public float moveDelay 	= 0.25f;

  public const int STATE_HIDDEN 	= 0;
  public const int STATE_GROW 	= 1;
  public const int STATE_VISIBLE 	= 2;
  public const int STATE_SHRINK 	= 3;
  
  clInterpolator interpolator;
  
  public Vector3 outPos;
  public Vector3 inPos;
  
  public Vector3 colliderPosA;
  public Vector3 colliderPosB;
  
  public Quaternion colliderRotA;
  public Quaternion colliderRotB;
  
  public Vector3 colliderScaleA;
  public Vector3 colliderScaleB;
  
  public MeshRenderer[] mr;
  public BoxCollider theCollider;
  public SpriteRenderer shadow;

  public Transform movePosObj;

  public float popOutDistance = 20f;
  public float moveStartDelay;
  
  public bool lerpRotation;
  public bool lerpScale;
  
  public int currentState;
  public float currentInterpolationValue;
  public Vector3 originalPlayerDir;

  /// <summary>
  /// Turns the collider on and starts a three-frame countdown. When it reaches zero, Update turns
  /// off the collider, this component and the game object, unless MarkForGrow was called first.
  /// </summary>
  public override void SetupDelayedColliderDisable() {
    theCollider.enabled = true;
    delayedColliderDisableCounter = 3;		
  }

  void Start () {
    colorIndex = clThemeManager.GetInstance().GetColorForObstacleType(obstacleType);
    
    outPos = transform.localPosition;
  	// The hidden position is at x 0 and y -0.25 and keeps the placed z. Grow lerps from here to
  	// outPos, and Shrink lerps back.
  	inPos = new Vector3(0, -0.25f, outPos.z);
    currentInterpolationValue = 0;
    SetTransparent();
    markedForGrow = false;
    markedForDisable = false;
	hasGivenScore = false;
	
    if (!theCollider) theCollider = GetComponent<BoxCollider>();
    if (!theCollider) Debug.Log("ERROR: No box collider on obstacle: " + gameObject.name);    
    SetupDelayedColliderDisable();
    
    interpolator = new clInterpolator(moveTime, moveDelay, moveStartDelay, true);
    
    // Pose A is the collider's placed pose and pose B is the marker's pose. The marker is
    // deactivated once read, and from then on only these stored copies are used.
    colliderPosA = theCollider.transform.localPosition;
    colliderPosB = movePosObj.localPosition;
    movePosObj.gameObject.SetActive(false);

    colliderRotA = theCollider.transform.localRotation;
    colliderRotB = movePosObj.transform.localRotation;

    colliderScaleA = theCollider.transform.localScale;
    colliderScaleB = movePosObj.transform.localScale;		
    
    // Hide leaves the collider on here because the countdown has just started; the countdown turns
    // it off.
    Hide();
  }

  void Update () {
    
    // A grow request cancels the countdown. Otherwise, on the third frame the obstacle switches
    // itself off entirely.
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
      		// The obstacle grows when the player is under popOutDistance (20 by default) and
      		// shrinks only beyond popOutDistance + 8. This gap keeps a player hovering near 20
      		// units from making it flicker.
      		if (distToPlayer < popOutDistance){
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
        // The value rises by 3 per second, so at scrollFactor 1 it reaches 1 in about a third of a
        // second. Shrinking uses 5 per second, which takes about 0.2 s.
        currentInterpolationValue += 3f * Time.deltaTime * clEngine.scrollFactor;  
        if (currentInterpolationValue >= 1){
          currentInterpolationValue = 1;
          currentState = STATE_VISIBLE;
          originalPlayerDir = transform.position - clJumper.staticPlayerPosition;
          SetOpaque();
          // -1 means no closest distance has been recorded yet; the visible state uses it to
          // detect when the player has passed.
          smallestDistanceToPlayer = -1;
        }
        transform.localPosition = Vector3.Lerp(inPos, outPos, currentInterpolationValue);
        break;
      
      case STATE_VISIBLE:
      	float myDist = Vector3.Distance(clJumper.staticPlayerPosition, transform.position);
		
	    // The point is given once per appearance. Tracking starts once the player is within 10
	    // units, the minimum distance is kept while it keeps falling, and the first frame it does
	    // not fall counts as passed. For distances 12, 9, 6, 4, 5, tracking starts at 9, follows 6
	    // and 4, and 5 awards the point.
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
	                // An invincible player destroys the obstacle right after scoring. The return
	                // skips the collider movement and shrink check on this frame, since Explode
	                // has already hidden the obstacle.
	                if (clGameRefs.pEngine.pScript.jumper.isInvincible) {
	                    Explode();
	                    return;
	                }
	            }
	        }
    	}
    	
    	interpolator.process();
    	// Vector3.Lerp clamps t to 0..1, so the collider always stays between pose A and pose B.
    	theCollider.transform.localPosition = Vector3.Lerp(colliderPosA, colliderPosB, interpolator.currentIntepolationValue);
    	if (lerpRotation) theCollider.transform.localRotation = Quaternion.Lerp(colliderRotA, colliderRotB, interpolator.currentIntepolationValue);
    	if (lerpScale) theCollider.transform.localScale = Vector3.Lerp(colliderScaleA, colliderScaleB, interpolator.currentIntepolationValue);
    		
        if (myDist > popOutDistance+8) Shrink();
        break;
      case STATE_SHRINK:
        currentInterpolationValue += 5f * Time.deltaTime * clEngine.scrollFactor;  
        if (currentInterpolationValue >= 1){
          currentInterpolationValue = 1;
          currentState = STATE_HIDDEN;
		  // Renderers, shadow and collider go off only once the obstacle has fully sunk, so it
		  // stays visible and solid while shrinking.
		  for (int i=0;i<mr.Length;i++) mr[i].enabled = false;
		  if (shadow) shadow.enabled = false;
		  theCollider.enabled = false;
		  markedForGrow = false;
        }
        transform.localPosition = Vector3.Lerp(outPos, inPos, currentInterpolationValue);
        break;
    }
    
  }

  public override void Hide() {
    for (int i=0;i<mr.Length;i++) mr[i].enabled = false;
    if (shadow) shadow.enabled = false;
	// While the startup countdown runs, the collider stays on and the countdown turns it off.
	if (delayedColliderDisableCounter == 0) theCollider.enabled = false;
	currentState = STATE_HIDDEN; transform.localPosition = inPos;
	markedForGrow = false;
  }
      
  public void Grow (){ 
    for (int i=0;i<mr.Length;i++) mr[i].enabled = true;
    if (shadow) shadow.enabled = true;
    theCollider.enabled = true; hasGivenScore = false;
    clMaestro.obstacleVirtualScore++;
    // Places the best-score locator on the obstacle that would beat the best score. With a best of
    // 12, it goes on the 13th obstacle to grow.
    if (clMaestro.obstacleVirtualScore == clMaestro.currentBestScore + 1) {
        PlaceBestScoreLocator();
    }
    delayedColliderDisableCounter = 0; currentState = STATE_GROW; currentInterpolationValue = 0;
    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_BARRIER);
    // Restarting the interpolator and snapping the collider to pose A make each appearance start
    // its movement from the same pose.
    interpolator.reset();
    interpolator.start();
	theCollider.transform.localPosition = colliderPosA;
	if (lerpRotation) theCollider.transform.localRotation = colliderRotA;
	if (lerpScale) theCollider.transform.localScale = colliderScaleA;
  }
  
  public void Shrink() {
    currentState = STATE_SHRINK; currentInterpolationValue = 0;
  }
  
  public override void MarkForGrow(){
  	// The object must be reactivated because the startup countdown deactivates it. Update then
  	// grows the obstacle once the player is close.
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
    if (shadow) shadow.enabled = true;
  }
  
  public override void SetTransparent() { 
  	for (int i=0;i<mr.Length;i++) mr[i].materials = clGameRefs.pEngine.pScript.maestro.matObstacleTransparent;
    if (shadow) shadow.enabled = false;
  }

  public override void MarkForDisable() {
  	markedForDisable = true;
  }
  
  /// <summary>
  /// The mission event and the sound always fire. Only the five listed types are hidden and spawn
  /// their particle effect at the collider's pose. In head-start mode, an obstacle not yet scored
  /// still awards its point.
  /// </summary>
  public override void Explode() {
  	clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_BREAK_OBSTACLE, 1, null);
    PlayExplosionSound();
    switch (obstacleType) {
      case eObstacleType.MACHINE_UPDOWN:
        Hide ();      
        mFireParticle("OBS_MachineUpDown", theCollider.transform.position, theCollider.transform.rotation);
        if (clGameRefs.pEngine.pScript.jumper.headStartMode && !hasGivenScore) clMaestro.IncreaseScore();      
        break;
      case eObstacleType.MACHINE_BACK_FORTH:
        Hide ();
        mFireParticle("OBS_MachineBackForth", theCollider.transform.position, theCollider.transform.rotation);      
        if (clGameRefs.pEngine.pScript.jumper.headStartMode && !hasGivenScore) clMaestro.IncreaseScore();      
        break;
      case eObstacleType.SPIKES:
        Hide ();      
        mFireParticle("OBS_Spikes", theCollider.transform.position, theCollider.transform.rotation);
        if (clGameRefs.pEngine.pScript.jumper.headStartMode && !hasGivenScore) clMaestro.IncreaseScore();
        break;
      case eObstacleType.DROPDEAD:
        Hide (); 
        mFireParticle("OBS_DropDead", theCollider.transform.position, theCollider.transform.rotation);
        if (clGameRefs.pEngine.pScript.jumper.headStartMode && !hasGivenScore) clMaestro.IncreaseScore();              
        break;
      case eObstacleType.SCALLER:
        Hide ();        
        mFireParticle("OBS_Scaller", theCollider.transform.position, theCollider.transform.rotation);
        if (clGameRefs.pEngine.pScript.jumper.headStartMode && !hasGivenScore) clMaestro.IncreaseScore();              
        break;        
    }
  }

  public override void PlaceBestScoreLocator(){
      clGameRefs.pEngine.pScript.maestro.bestScoreLocator.Activate(transform);
  }

}
