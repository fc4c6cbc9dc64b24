/*
 * Drives one spinning obstacle. It stays hidden until it is marked and the player is within 20
 * units, then rises out of the ground and spins about its local up axis while visible. It awards a
 * point once the player has passed and sinks back when the player is beyond 28 units. Update runs
 * the hidden, grow, visible and shrink states that Grow, Shrink and Hide set, plus a three-frame
 * startup countdown that switches the object off unless a grow request arrives first. The spin
 * direction is picked at random once in Start.
 */
using UnityEngine;

public class clStepObstacleRotator : clStepObstacle {
  public const int STATE_HIDDEN 	= 0;
  public const int STATE_GROW 	= 1;
  public const int STATE_VISIBLE 	= 2;
  public const int STATE_SHRINK 	= 3;
  
  public Vector3 outPos;
  public Vector3 inPos;
  
  public MeshRenderer mr;
  public BoxCollider theCollider;
  public SpriteRenderer shadow;
  
  public int currentState;
  public float currentInterpolationValue;
  public Vector3 originalPlayerDir;

  /// <summary>
  /// Holds the sign of the spin, +1 or -1; Start sets it at random.
  /// </summary>
  float rotationDirection = -1;
  
  /// <summary>
  /// Turns the collider on and starts a three-frame countdown, run by Update, that deactivates the
  /// whole object unless MarkForGrow comes first.
  /// </summary>
  public override void SetupDelayedColliderDisable() {
    theCollider.enabled = true;
    delayedColliderDisableCounter = 3;		
  }

  void Start () {
    colorIndex = clThemeManager.GetInstance().GetColorForObstacleType(obstacleType);
    
    outPos = transform.localPosition;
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
    // With int bounds, Random.Range excludes the maximum and returns 0 or 1, giving an even chance
    // of either direction.
    rotationDirection = Random.Range(0, 2) == 0 ? 1 : -1;
  }

  void Update () {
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
      		// The obstacle grows when the player is under 20 units but shrinks only beyond 28 in
      		// the visible state, so the gap keeps it from toggling.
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
        currentInterpolationValue += 3f * Time.deltaTime * clEngine.scrollFactor;  
        if (currentInterpolationValue >= 1){
          currentInterpolationValue = 1;
          currentState = STATE_VISIBLE;
          originalPlayerDir = transform.position - clJumper.staticPlayerPosition; 
          SetOpaque();
          // -1 clears the closest-distance tracking used for scoring.
          smallestDistanceToPlayer = -1;
        }
        transform.localPosition = Vector3.Lerp(inPos, outPos, currentInterpolationValue);
        break;
      
      case STATE_VISIBLE:
        float myDist = Vector3.Distance(clJumper.staticPlayerPosition, transform.position);
        // The point is given once per appearance: on the first frame the distance stops falling
        // after the player has come within 10 units. For distances 11, 8, 3, 3, the point comes on
        // the second 3, because an equal distance counts as not falling.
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
                    // An invincible player also destroys the obstacle, and the return skips this
                    // frame's spin and shrink check.
                    if (clGameRefs.pEngine.pScript.jumper.isInvincible) {
                        Explode();
                        return;
                    }
                }
            }
        }
        // The obstacle turns 180 × 0.016 = 2.88 degrees per frame at scrollFactor 1, in the chosen
        // direction.
        transform.Rotate(0, rotationDirection*180 * 0.016f * clEngine.scrollFactor, 0, Space.Self);
        if (myDist > 28) Shrink();
        break;
      case STATE_SHRINK:        
        currentInterpolationValue += 5f * Time.deltaTime * clEngine.scrollFactor;  
        if (currentInterpolationValue >= 1){
          currentInterpolationValue = 1;
          currentState = STATE_HIDDEN;
          // Renderer, shadow and collider go off only once the obstacle has fully sunk.
          mr.enabled = false;
          shadow.enabled = false;
          theCollider.enabled = false;
		  markedForGrow = false;
        }
        transform.localPosition = Vector3.Lerp(outPos, inPos, currentInterpolationValue);
        break;
    }
    
  }

  public override void Hide() {
    mr.enabled = false;
    shadow.enabled = false;
	// While the startup countdown runs, the collider stays on and the countdown turns it off.
	if (delayedColliderDisableCounter == 0) theCollider.enabled = false;
	currentState = STATE_HIDDEN; transform.localPosition = inPos;
	markedForGrow = false;
  }
      
  public void Grow (){ 
    mr.enabled = true;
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
    // Once fully grown, the obstacle swaps its transparent materials for the theme's opaque
    // materials for its colour index.
    mr.materials = clThemeManager.GetInstance().obstacleOpaque[(int)colorIndex].matList;
    shadow.enabled = true;
  }
  
  public override void SetTransparent() { 
    mr.materials = clGameRefs.pEngine.pScript.maestro.matObstacleTransparent;
    shadow.enabled = false;
  }

  public override void MarkForDisable() {
  	markedForDisable = true;
  }

  /// <summary>
  /// The mission event and the sound always fire. Only the ROTATOR type is hidden and spawns its
  /// effect, and in head-start mode it gives the point if it has not scored yet.
  /// </summary>
  public override void Explode() {
  	clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_BREAK_OBSTACLE, 1, null);
    PlayExplosionSound();
    switch (obstacleType) {
      case eObstacleType.ROTATOR:
        Hide();      
        mFireParticle("OBS_Rotator", theCollider.transform.position, theCollider.transform.rotation);
        if (clGameRefs.pEngine.pScript.jumper.headStartMode && !hasGivenScore) clMaestro.IncreaseScore();
        break;
    }
  }

  public override void PlaceBestScoreLocator(){
      clGameRefs.pEngine.pScript.maestro.bestScoreLocator.Activate(transform);
  }

}
