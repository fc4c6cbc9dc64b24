/*
 * Moves the player ball over curved track surfaces using raycasts, and handles jumping, head-start
 * invincibility, revive and death. Init resets a run and Process is called repeatedly to drive a
 * small state machine. It goes from INIT to RAY_DRIVE once the maestro is idle. In RAY_DRIVE it
 * probes sideways and then downward against the Curves layer to choose a direction, and steps
 * forward only while ground is still found below; otherwise it pulls back toward the last safe
 * position. A forward ray on the BridgeTrigger layer detects a completed step and hands over to
 * the maestro. Enemy contact either waits in WAIT_REVIVE for ReviveSuccess or ReviveFailed, or
 * ends in DEAD.
 */
using UnityEngine;
using System;

[Serializable]
public class clJumper : MonoBehaviour
{	
    public const string cPREFAB_PLAYERS_PATH = "Game/Players/";
    public static Vector3 cDEFAULT_POS = new Vector3( 0.0f, 0.63f, 1.0f );
    public const float jumpShadowShrink = 0.1f;
    public const float collisionToleranceMax = 0.9f;

    public bool DEBUG_changeState;
    public bool DEBUG_testCatastrophicFailure;
    public bool DEBUG_breakOnLeftRayFault = true;
    public bool DEBUG_breakOnGroundRayFault = true;
    public bool DEBUG_breakOnCatastrophicFailure = true;
    public bool DEBUG_showVectors;

    public enum ePlayerState
    {
        IDLE = 0,
        INIT,
        BRIDGING,
        RAY_DRIVE,
		WAIT_REVIVE,
        DEAD = 333
    };

    public ePlayerState currentState;

    // Enemy dispenser, for spawning enemies in bridging mode (gets spawned around you)
    public clEnemyDispenser enemyDispenser;

    // Enemy factory, for spawning enemies outside of bridging mode (gets spawned around you)
    public clEnemyFactory enemyFactory;

    private clMaestro maestro; //the big maestro!

    public SpriteRenderer theShadow;
    public GameObject theMesh;

    public Transform enemyCollider;
    public clPlayerEnemyCollider enemyColliderScript;

    public Vector3 lastPosition;
    
    public bool canRevive = true;

    public Vector3 lastMovementVector;
	public Vector3 lastSafePosition;

	public static Vector3 staticPlayerPosition; //ugly but efficient, used for particle effects

    public bool isJumping;
    public float jumpInterpolation;

    public bool willDie;
    public bool hadInputLastFrame;

    public bool isInvincible;

    public bool debugAutoStep;

    public GameObject tail;

	private int currentPlayerShopIndex;

    public int layerMaskCurves;
    public int layerMaskBridgeTrigger;

    private float theMeshRotationAcc;

	public GameObject reviveSparks;

	public bool headStartMode;
	public int headStartCount;
	public float headStartDisableInvincibleElapsedTime;

	// used to catch rare player 'stand still' error
	public Vector3 catastrophicFailurePosCheck;
	public int catastrophicFailureCounter;

	//==============================================================================================

	void Awake() 
	{
		// Each mask is a single bit shifted by the layer index, so the raycasts below only hit
		// colliders on that one layer.
		layerMaskCurves = 1 << LayerMask.NameToLayer("Curves");
		layerMaskBridgeTrigger = 1 << LayerMask.NameToLayer("BridgeTrigger");
	}
	
	//============================================================================================

	// This is called from clEngine after we know the map has been updated
	public void Init() 
	{
		// The shop index selects the mesh material here and the explosion colour in
		// TerminateThePlayerAndGameOver, so it must be a valid index into both theme arrays.
		currentPlayerShopIndex = clGameRefs.pProfileManager.mGetShopIndex();
		// A trial ball overrides the owned one only when a product id other than -1 is set.
		if( clEngine.tryNewBallModeActive == true
            && clEngine.tryNewBallModeProductID != -1 )
		{
			currentPlayerShopIndex = clEngine.tryNewBallModeProductID;
		}

		enemyDispenser = clGameRefs.pEngine.pScript.enemyDispenser;
		enemyFactory = clGameRefs.pEngine.pScript.enemyFactory;
		maestro = clGameRefs.pEngine.pScript.maestro;

		if( enemyDispenser == null )
		{
			Debug.Log("ERROR: Jumper was unable to retrieve enemy dispenser.");
		}
		if( enemyFactory == null )
		{
			Debug.Log("ERROR: Jumper was unable to retrieve enemy factory.");
		}

		// INIT holds the player still until Process sees the maestro reach STATE_IDLE.
		currentState = ePlayerState.INIT;

		hadInputLastFrame = false;

        isJumping = false;

		lastMovementVector = Vector3.forward;
		lastSafePosition = transform.position;

		enemyColliderScript.jumper = this;

		theMesh.GetComponent<Renderer>().material = clThemeManager.GetInstance().playerMaterials[currentPlayerShopIndex];
		
		// Tutorial runs never get a head start, even when MOD_HeadStart is set; otherwise
		// MOD_HeadStart is the number of bridge triggers the turbo lasts.
		if ( clEngine.tutorialModeActive == true )
		{
		} 
		else if ( clEngine.MOD_HeadStart != 0 ) 
		{
			headStartCount = clEngine.MOD_HeadStart;
			headStartMode = true;
			clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_HEADSTART, 1, null );
		}

		// -1 marks the invincibility countdown as idle; Process only counts down while the value
		// is zero or more.
		headStartDisableInvincibleElapsedTime = -1.0f;

		// Seeds the stand-still check in Process with the current position so the counter starts
		// clean.
		catastrophicFailureCounter = 0;
		catastrophicFailurePosCheck = transform.position;
    }

    private void Start()
    {
        reviveSparks.SetActive(false);

        staticPlayerPosition = cDEFAULT_POS;
        transform.position = cDEFAULT_POS;

        clNotificationCenter.AddObserver(this, "NTF_GLB_PAUSE_ANIMATIONS");
        clNotificationCenter.AddObserver(this, "NTF_GLB_UNPAUSE_ANIMATIONS");
    }

    //============================================================================================

    public void Finish()
    {
        clNotificationCenter.RemoveObserver(this, "NTF_GLB_PAUSE_ANIMATIONS");
        clNotificationCenter.RemoveObserver(this, "NTF_GLB_UNPAUSE_ANIMATIONS");
    }

    //============================================================================================

    private bool HasInput()
    {
        // Any touch, or on desktop the held Fire1 button, counts as input; it is level based, so
        // holding input starts a new jump on the first call after each landing.
        bool hasInput = false;
        Vector2 touchPos = Vector2.zero;

        if ( Input.touchCount > 0)
        {
            touchPos = Input.touches[0].position;
            hasInput = true;
        }

        if( SystemInfo.deviceType == DeviceType.Desktop )
        {
            if( Input.GetKeyUp( KeyCode.I ) == true )
            {
                isInvincible = !isInvincible;
            }

            if ( Input.GetButton("Fire1") == true )
            {
                touchPos = Input.mousePosition;
                hasInput = true;
            }
        }

        return( hasInput );
    }

    //============================================================================================

    public void Process()
    {
        bool hasInput = HasInput();

		switch (currentState)
		{
		case ePlayerState.INIT:
				
			// Driving starts only once the maestro is idle; a pending head start then begins at
			// once with invincibility, turbo and a burst particle at the player.
			if( maestro.currentState == clMaestro.STATE_IDLE ) 
			{	
				currentState = ePlayerState.RAY_DRIVE;
				if( headStartMode == true )
				{
					isInvincible = true;
					clGameRefs.pEngine.pScript.DoTurbo();
					mFireParticle("HeadStartBurst", transform.position, false);
				}
			}

			break;

        case ePlayerState.RAY_DRIVE:

            // Movement uses a fixed step of 0.016 per call rather than frame time; the two guards
            // keep any step within 0.01 to 0.2.
            float p_dt = 0.016f;
            if( p_dt == 0.0f )
            {
                p_dt = 0.01f;
            }

            // avoid massive jumps to next step
            if( p_dt > 0.2f )
            {
                p_dt = 0.2f;
            }

            if ( isJumping )
            {

                // At scrollFactor 1 each call adds 3 × 0.016 = 0.048, so a jump lands after 21
                // calls (21 × 0.048 ≥ 1); a faster scroll shortens the jump.
                jumpInterpolation += 3.0f * p_dt * clEngine.scrollFactor;
                if( jumpInterpolation >= 1.0f )
                {
                    // Landing restores the full shadow size, because the shrink block below is
                    // skipped once isJumping is false.
                    theShadow.transform.localScale = new Vector3( 0.2f, 0.2f, 1.0f );
                    jumpInterpolation = 1.0f;
                    isJumping = false;

				    clGameRefs.pSoundManager.mPlaySound( clGameDefs.cSOUND_LAND );
                }

                // Only the mesh is lifted, up to 0.75 units along the player's up axis; the
                // transform that the rays start from stays on the surface.
                theMesh.transform.position = transform.position;
                theMesh.transform.Translate( transform.up * 0.75f * clInterpolator.LinearToSquareInterpolation( jumpInterpolation ), Space.World );
            }
            else if ( hasInput == true )
            {
                isJumping = true;
                jumpInterpolation = 0.0f;

			    clGameRefs.pSoundManager.mPlaySound( clGameDefs.cSOUND_JUMP );
				clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_JUMP, 1, null );
            }

            if( isJumping == true )
            {
                float p_t = clInterpolator.LinearToSquareInterpolation( jumpInterpolation );
                // The shadow shrinks from 0.2 toward 0.1 as the eased jump height rises; at p_t
                // 0.5 it is 0.2 − 0.05 = 0.15.
                theShadow.transform.localScale = new Vector3( 0.2f - ( jumpShadowShrink * p_t ), 0.2f - ( jumpShadowShrink * p_t ), 1.0f );
            }

			// test for catastrophic failure
			if( ( transform.position == catastrophicFailurePosCheck ) || ( DEBUG_testCatastrophicFailure == true ) )
			{
				catastrophicFailureCounter++;
				if( ( catastrophicFailureCounter > 5 ) || ( DEBUG_testCatastrophicFailure == true ) )
				{
					// use last step/ports for resneack
					transform.position = maestro.stepsArray[maestro.playerStepID].startAttachPoint.transform.position + ( 1.5f * -maestro.stepsArray[maestro.playerStepID].startAttachPoint.transform.up );
					transform.rotation = maestro.stepsArray[maestro.playerStepID].startAttachPoint.transform.rotation;
					lastSafePosition = transform.position;

					DEBUG_testCatastrophicFailure = false;
				}
			}
			else
			{
				// Any movement resets the counter and records the position to compare against on
				// the next call.
				catastrophicFailureCounter = 0;
				catastrophicFailurePosCheck = transform.position;
			}

			float p_rayLength = 3.0f;

			float p_rayStartOffset = 40.0f;
			RaycastHit p_rh;
			p_rh = new RaycastHit();

			bool p_rayWasHit = false;
			// Up to eight side probes are cast: the first four toward -right and the last four
			// toward +right, each starting a quarter closer than the previous one. At dt 0.016 the
			// origins sit 0.64, 0.48, 0.36 and 0.27 ahead, and the right-hand probes continue from
			// about 0.20 downward.
			int p_failCounter = 8;
			while( p_rayWasHit == false )
			{
				Vector3 p_dirLeft = p_failCounter > 4 ? -transform.right : transform.right;

				// ray casting for left and right ground
				Ray p_rayL = new Ray( transform.position + ( transform.forward * p_rayStartOffset * p_dt ) - ( transform.up * 0.5f ), p_dirLeft );
				if( DEBUG_showVectors == true )
				{
					Debug.DrawRay(p_rayL.origin, p_rayL.direction * p_rayLength, p_failCounter > 4 ? Color.yellow : Color.green);
				}

				p_rayWasHit = Physics.Raycast( p_rayL, out p_rh, p_rayLength, layerMaskCurves );

				if( p_rayWasHit == true )
				{
					break;
				}
				else
				{
					p_failCounter--;

					if( p_failCounter <= 0 )
					{
						break;
					}

					p_rayStartOffset *= 0.75f;
				}
			}

			if( p_rayWasHit == true )
			{
				// ray casting for forward curve
				// use centre of play area as guide (use fwd as guide)
				Vector3 p_n = p_rh.normal * 0.5f;
				// The reference point sits half a unit off the side hit along its normal; the next
				// ray drops onto it from 1.5 units above along -up, reaching up to 3 units.
				Vector3 p_refPoint = p_rh.point + p_n;

				Vector3 p_refDir = ( p_refPoint - transform.position ).normalized;

				Ray p_rayF = new Ray( p_refPoint + ( transform.up * 1.5f ), -transform.up );
				RaycastHit p_rh2;
				p_rh2 = new RaycastHit();
				if( DEBUG_showVectors == true )
				{
					Debug.DrawRay(p_rayF.origin, p_rayF.direction * p_rayLength, Color.red);
				}

				if( Physics.Raycast( p_rayF, out p_rh2, p_rayLength, layerMaskCurves ) == true )
				{
					// The target is lifted 0.13 units off the downward hit, and the direction
					// toward it is used both to move and to orient the player.
					Vector3 p_refPoint2 = p_rh2.point + ( p_rh2.normal * 0.13f );

					lastMovementVector = ( p_refPoint2 - transform.position ).normalized;

					if( DEBUG_showVectors == true )
					{
						Debug.DrawRay( transform.position, lastMovementVector, Color.magenta );
					}

					// At scrollFactor 1 the trial step is 15 × 0.016 = 0.24 units.
					Vector3 p_rayForward = lastMovementVector * 15.0f * p_dt * clEngine.scrollFactor;

					// if outside curve, reduce t until back on curve
					bool p_rayRefLayerMatched = false;
					int p_nRayRefLayerFailCounter = 10;
					// The step is taken only if a downward probe from its end point still hits
					// Curves. Each miss shrinks it by a quarter (0.24, 0.18, 0.135 …) for up to
					// ten probes. lastSafePosition is the position before the accepted step.
					while( p_rayRefLayerMatched == false )
					{
						Vector3 p_pos = transform.position + p_rayForward;

						if( DEBUG_showVectors == true )
						{
							Debug.DrawRay( transform.position, p_rayForward, Color.white );
						}

						// test with Ray lookup from forward
						Ray p_ray = new Ray( p_pos, p_rayF.direction );
						if( DEBUG_showVectors == true )
						{
							Debug.DrawRay(p_ray.origin, p_ray.direction, Color.white);
						}

						RaycastHit p_rh3;
						p_rh3 = new RaycastHit();

						if( Physics.Raycast( p_ray, out p_rh3, p_rayLength, layerMaskCurves ) )
						{
							lastSafePosition = transform.position;

							Vector3 pos = transform.position;
							pos += p_rayForward;
							transform.position = pos;

							// The normal of the downward hit is used as up, so the player tilts
							// with the surface.
							transform.rotation = Quaternion.LookRotation( lastMovementVector, p_rh2.normal );

							p_rayRefLayerMatched = true;
						}
						else
						{
							p_nRayRefLayerFailCounter--;

							if( p_nRayRefLayerFailCounter <= 0 )
							{
								// After ten misses the player pulls halfway back to
								// lastSafePosition and Process returns at once. This skips the
								// mesh spin, the bridge check, the invincibility countdown and
								// this call's staticPlayerPosition update.
								transform.position = Vector3.Lerp( transform.position, lastSafePosition, 0.5f );

								return;
                            }

							p_rayForward *= 0.75f;
						}
					}
				}
				else
				{
					// A missed downward probe also pulls the player halfway back, but break only
					// leaves the switch, so the rest of RAY_DRIVE is skipped while
					// staticPlayerPosition is still updated.
					transform.position = Vector3.Lerp( transform.position, lastSafePosition, 0.5f );

					break;
				}
									                
            }
			else
			{
				// Same halfway fallback when all eight side probes miss.
				transform.position = Vector3.Lerp( transform.position, lastSafePosition, 0.5f );

				break;
			}
			
			// do mesh rotation (mesh only)
			theMesh.transform.rotation = Quaternion.LookRotation( lastMovementVector, transform.up );

			// The accumulator is never reset, so the spin angle keeps growing; it is applied after
			// the facing is set on each call. At scrollFactor 1, 62.5 calls give 920 degrees.
			theMeshRotationAcc += p_dt;
			theMesh.transform.Rotate( theMesh.transform.right, 920.0f * theMeshRotationAcc * clEngine.scrollFactor, Space.World );

			// don't need to scale - single mesh collider
			enemyCollider.position = theMesh.transform.position;

			//===========================================================================

			bool rayCollidingWithBridgeTrigger = false;

			float p_breakRange = 5.0f;
			Ray p_r2 = new Ray( transform.position, transform.forward );
			RaycastHit p_rh_step;
			p_rh_step = new RaycastHit();

			if( DEBUG_showVectors == true )
			{
				Debug.DrawRay(p_r2.origin, p_r2.direction * p_breakRange, Color.blue);
			}

			if(Physics.Raycast( p_r2, out p_rh_step, p_breakRange, layerMaskBridgeTrigger ) ) 
			{
				// The trigger collider's parent must carry a clStep. Setting
				// bridgeTriggerActivated makes each step fire only once, even though the ray keeps
				// hitting it on later calls.
				Transform p_tStep = p_rh_step.collider.transform.parent;
				if( p_tStep )
				{
				    clStep p_stepScript = p_tStep.GetComponent< clStep >();
				    if( p_stepScript && p_stepScript.bridgeTriggerActivated == false ) 
				    {
                        rayCollidingWithBridgeTrigger = true;
                        p_stepScript.bridgeTriggerActivated = true;
				    }
                }
            }

			if( rayCollidingWithBridgeTrigger == true ) 
			{
				// successfully completed current step
				if( headStartMode )
				{
					// Each completed step uses up one head-start platform; at zero the turbo ends
					// and invincibility lasts another 0.5 seconds.
					headStartCount--;

					if( headStartCount <= 0 )
					{
						clGameRefs.pEngine.pScript.EndTurbo();
						headStartMode = false;
						headStartDisableInvincibleElapsedTime = 0.5f;
					}
				}

				if( clEngine.tutorialModeActive == true )
				{
					clEngine.tutorialModeActive = false;
					clGameRefs.pEngine.pScript.ClearTutorial();
				}

				// clean/hide the previous one
				maestro.stepsArray[ maestro.playerStepID ].SetAllObstaclesTransparent();
			

				maestro.NotifyPlayerStartedBridging();

				maestro.stepsArray[ maestro.playerStepID ].SetTransparent( 4.0f );
				maestro.AttachNextStep();
			}

			// headstart start
			if( headStartDisableInvincibleElapsedTime >= 0.0f )
			{
				// Unlike the fixed movement step, this countdown uses Time.deltaTime; on expiry
				// the field returns to -1 so the countdown stays idle.
				headStartDisableInvincibleElapsedTime -= Time.deltaTime;
				
				if( headStartDisableInvincibleElapsedTime < 0.0f )
				{
					headStartDisableInvincibleElapsedTime = -1.0f;
					isInvincible = false;
				}
			}
			// headstart end

            break;

        case ePlayerState.WAIT_REVIVE:
			// reviving, just wait
			break;

        case ePlayerState.DEAD:
			break;
        default:
		    break;
		}

		// Updated on every path except the ten-miss return above.
		staticPlayerPosition = transform.position;
    }

	//============================================================================================

	public void NotifyEnemyOfContact_Explode()
	{
		// Contacts are ignored while invincible and after death has started, so a second hit
		// cannot run death twice.
		if( isInvincible == true )
			return;

		if( willDie == true )
			return;

		// A revive is offered at most once per jumper, since canRevive is cleared when one starts,
		// and never in tutorials or with trial balls. The score must beat both 30 and 70% of the
		// best score: with a best of 100 it needs 71 or more, and with a best of 20 it still needs
		// 31 or more.
		if( canRevive == true && clEngine.tutorialModeActive == false )
		{
			bool p_offerRevive = false;
			int p_bestScore = clGameRefs.pProfileManager.mGetBestScore();
			int p_score = clGameData.pProperties.pScore;
			if( p_score > 30 && p_score > p_bestScore * 0.7f && clEngine.tryNewBallModeActive == false )
			{
				p_offerRevive = true;
			}

			// StartReviveProcess can still decline, and the contact then falls through to death.
			if( p_offerRevive == true && clGameRefs.pEngine.pScript.StartReviveProcess() )
			{
				reviveSparks.SetActive( true );

				clShareBuffer.instance.PauseGifRecording();
				
				canRevive = false;		
				currentState = ePlayerState.WAIT_REVIVE;
				return;
			}
		}

		TerminateThePlayerAndGameOver();
	}

    //============================================================================================

    public void NTF_GLB_PAUSE_ANIMATIONS()
    {
    }

    public void NTF_GLB_UNPAUSE_ANIMATIONS()
    {
    }

    //--------------------------------------------------------------------------------------------
	protected void mFireParticle(string aParticle, Vector3 aPosition, Color32 theColor)
	{
		// Loads the prefab Particles/PAR_ plus the name, parents it under the engine at a world
		// position, and tints the first system of its clAutoDestructParticleSystem.
		string p_particle = "Particles/PAR_" + aParticle;
		GameObject p_partObj = Instantiate( Resources.Load( p_particle ) ) as GameObject;
		if( p_partObj != null )
		{
			p_partObj.name = aParticle;
			p_partObj.transform.parent = clGameRefs.pEngine.pTransform;
			p_partObj.transform.position = aPosition;

			p_partObj.GetComponent< clAutoDestructParticleSystem >().particles[ 0 ].particleSystem.startColor = theColor;
		}
	}

    //--------------------------------------------------------------------------------------------
    protected void mFireParticle( string aParticle, Vector3 aPosition, bool aLocal ) 
	{
        var p_isLocal = true;

		// An empty name fires nothing. A non-local effect is parented to the engine at a world
		// position; a local one is parented to the shadow, so aPosition becomes an offset from the
		// shadow.
		if (aParticle.Length > 0) 
		{
			string p_particle = "Particles/PAR_" + aParticle;

			GameObject p_partObj = Instantiate(Resources.Load(p_particle)) as GameObject;
			if (p_partObj != null) 
			{
				p_partObj.name = aParticle;

				if (!aLocal) 
				{
					p_partObj.transform.parent = clGameRefs.pEngine.pTransform;
					p_partObj.transform.position = aPosition;
				}
				else if(aLocal == p_isLocal) 
				{
					p_partObj.transform.parent = this.theShadow.transform;
					p_partObj.transform.localPosition = aPosition;
				}
			}
		}
	}

	//============================================================================================

	public void TriggerInvincibleBurst( int platformCount )
	{
		// A burst during an active head start only extends it by one platform; otherwise it starts
		// a new one lasting platformCount bridge triggers, with invincibility and turbo.
		if( headStartMode == true )
		{
			headStartCount++;
		}
		else
		{
            headStartCount = platformCount;
		    headStartMode = true;

		    isInvincible = true;
		    
			clGameRefs.pEngine.pScript.DoTurbo();

			mFireParticle("HeadStartBurst", transform.position, false);
		}
	}
	
	//============================================================================================

	public void ReviveSuccess()
	{		
		clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_REVIVE, 1, null );

		reviveSparks.SetActive (false);

		clShareBuffer.instance.ResumeGifRecording();

		// A successful revive resumes driving with a two-platform invincible burst.
		TriggerInvincibleBurst( 2 );
		currentState = ePlayerState.RAY_DRIVE;
	}

	//============================================================================================

	public void ReviveFailed()
	{		
		reviveSparks.SetActive( false );

		clShareBuffer.instance.ResumeGifRecording();

		TerminateThePlayerAndGameOver();
	}

	//============================================================================================

    private void TerminateThePlayerAndGameOver()
    {
        // clean up objects (blackball when causing explosion)
        willDie = true;
		
        if( clEngine.tutorialModeActive == true )
        {
            clGameRefs.pEngine.pScript.ClearTutorial();
        }
				
        // Disabling the collider and hiding the mesh and shadow end all interaction; from here
        // Process does nothing, because DEAD has no work.
        transform.GetComponent< Collider >().enabled = false;
	
        // shadow
        theMesh.gameObject.SetActive( false );
        theShadow.gameObject.SetActive( false );
	
        // extinguish the burning slime orb
        Color32 p_color = (Color32)clThemeManager.GetInstance().playerExplosionColor[ currentPlayerShopIndex ];
        // The explosion spawns 0.2 units behind the mesh along the last movement direction, tinted
        // with the colour at the player's shop index.
        mFireParticle("PlayerExplode", theMesh.transform.position - ( lastMovementVector.normalized * 0.2f ), p_color );
			
        currentState = ePlayerState.DEAD;
    }
}
