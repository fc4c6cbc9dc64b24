/*
 * Runs a barrier through four states in Update: hidden, growing up from below its placed position,
 * visible, and shrinking back. After MarkForGrow, it grows once the player is within 20 units.
 * While visible it scores once when the player's distance stops falling, and it shrinks beyond 28
 * units. If it is not marked to grow within three frames, a countdown disables its collider and
 * object. Explode handles the static type by hiding it and spawning particles.
 */
using UnityEngine;

public class clStepObstacleBarrier : clStepObstacle {
    //
    // PUBLIC ATTRIBUTES
    //
    public Vector3      outPos;
    public Vector3      inPos;
    public MeshRenderer mr;
    public SpriteRenderer   shadow;
    public BoxCollider  theCollider;

    //
    // INTERNAL
    //
    public const int STATE_HIDDEN = 0;
    public const int STATE_GROW = 1;
    public const int STATE_VISIBLE = 2;
    public const int STATE_SHRINK = 3;

    public int currentState;
    public float currentInterpolationValue;

    public Vector3  originalPlayerDir;

    /// <summary>
    /// Keeps the collider on for three Update frames; if markedForGrow is still false by then, the
    /// collider, this component and the game object are all turned off.
    /// </summary>
    public override void SetupDelayedColliderDisable()
    {
        // disable collider with a delay to avoid "checkpoint is not fast enough"
        theCollider.enabled = true;
        delayedColliderDisableCounter = 3;
    }

    // Use this for initialization
    void Start () {
        // setup color
        colorIndex = clThemeManager.GetInstance().GetColorForObstacleType(obstacleType);

        // setup positions
        outPos = transform.localPosition;
        inPos = new Vector3(0.0f, -0.25f, outPos.z);

        // setup start state
        currentInterpolationValue = 0.0f;
        SetTransparent();
        markedForGrow = false;
        markedForDisable = false;
        hasGivenScore = false;

        // request a collider for detection
        if (!theCollider)
        {
            theCollider = GetComponent<BoxCollider>();
        }

        if (!theCollider)
        {
            Debug.Log("ERROR: No box collider on obstacle: " + gameObject.name);
        }

        // Sets the countdown before Hide, so Hide leaves the collider enabled for those frames.
        SetupDelayedColliderDisable();
        Hide();
    }
	
	// Update is called once per frame
	void Update () {
        // check if collider must be disabled
        if (delayedColliderDisableCounter > 0)
        {
            if (markedForGrow)
            {
                // kill delay since we're active
                delayedColliderDisableCounter = 0;
            }
            else
            {
                delayedColliderDisableCounter--;
                if (delayedColliderDisableCounter == 0)
                {
                    theCollider.enabled = false;
                    enabled = false;
                    gameObject.SetActive(false);
                }
            }
        }

        switch (currentState)
        {
            case STATE_HIDDEN:
                if (markedForGrow)
                {
                    float distancePlayer = Vector3.Distance(clJumper.staticPlayerPosition, transform.position);
                    // Growth is triggered by the player's static position, checked each frame
                    // while hidden, and only within 20 units.
                    if (distancePlayer < 20.0f)
                    {
                        markedForGrow = false;
                        Grow();
                    }
                }
                else
                if (markedForDisable)
                {
                    // Stops updating but keeps the object active; when both flags are set,
                    // markedForGrow takes precedence.
                    markedForDisable = false;
                    enabled = false;
                }

                break;

            case STATE_GROW:
                // Speed scales with clEngine.scrollFactor, so at a factor of 1 the rise takes a
                // third of a second; clamping at 1 lands the barrier exactly on outPos.
                currentInterpolationValue += (3.0f * Time.deltaTime * clEngine.scrollFactor);
                if (currentInterpolationValue >= 1.0f)
                {
                    currentInterpolationValue = 1.0f;
                    currentState = STATE_VISIBLE;

                    originalPlayerDir = this.transform.position - clJumper.staticPlayerPosition;

                    SetOpaque();

                    smallestDistanceToPlayer = -1f;
                }

                transform.localPosition = Vector3.Lerp(inPos, outPos, currentInterpolationValue);
                break;

            case STATE_VISIBLE:
                // check if obstacle is behind player
                float myDist = Vector3.Distance(clJumper.staticPlayerPosition, transform.position);
                // Tracking starts only once the player is within 10 units
                // (smallestDistanceToPlayer stays -1 until then), and the smallest distance is
                // kept. The first frame whose distance is not smaller scores, e.g. 6, 4, 3, 3.5
                // scores on 3.5, and an equal distance also scores.
                if (!hasGivenScore)
                {
                    if (smallestDistanceToPlayer < 0.0f)
                    {
                        if (myDist < 10f)
                        {
                            smallestDistanceToPlayer = myDist;
                        }
                    }
                    else
                    if (myDist < smallestDistanceToPlayer)
                    {
                        smallestDistanceToPlayer = myDist;
                    }
                    else
                    {
                        hasGivenScore = true;
                        clMaestro.IncreaseScore();
                        // With an invincible jumper the barrier explodes right after scoring and
                        // Update returns, skipping the shrink check.
                        if (clGameRefs.pEngine.pScript.jumper.isInvincible)
                        {
                            Explode();
                            return;
                        }
                    }
                }

                if (myDist > 28.0f)
                {
                    Shrink();
                }
                break;

            case STATE_SHRINK:
                // Shrinking runs at 5 per second times scrollFactor, a fifth of a second at factor
                // 1, then hides the renderer, shadow and collider.
                currentInterpolationValue += (5.0f * Time.deltaTime * clEngine.scrollFactor);
                if (currentInterpolationValue >= 1.0f)
                {
                    currentInterpolationValue = 1.0f;
                    currentState = STATE_HIDDEN;
                    mr.enabled = false;
                    if (shadow)
                    {
                        shadow.enabled = false;
                    }

                    theCollider.enabled = false;
                    markedForGrow = false;
                }

                transform.localPosition = Vector3.Lerp(outPos, inPos, currentInterpolationValue);

                break;
        }
    }

    public override void Hide()
    {
        mr.enabled = false;
    
        if (shadow)
        {
            shadow.enabled = false;
        }
        
        // While the countdown runs the collider stays on, and the countdown decides when to turn
        // it off.
        if (delayedColliderDisableCounter == 0)
        {
            theCollider.enabled = false;
        }
        currentState = STATE_HIDDEN;

        transform.localPosition = inPos;
        markedForGrow = false;
    }

    public void Grow()
    {
        mr.enabled = true;

        if (shadow)
        { 
            shadow.enabled = true;
        }

        theCollider.enabled = true;
        hasGivenScore = false;

        // Each growth adds to the static virtual score; the growth that makes it exactly one more
        // than currentBestScore places the best-score locator on this barrier.
        clMaestro.obstacleVirtualScore += 1;
        if (clMaestro.obstacleVirtualScore == (clMaestro.currentBestScore + 1))
        {
            PlaceBestScoreLocator();
        }

        delayedColliderDisableCounter = 0;
        currentState = STATE_GROW;
        currentInterpolationValue = 0.0f;

        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_BARRIER);
    }

    public void Shrink()
    {
        currentState = STATE_SHRINK;
        currentInterpolationValue = 0.0f;
    }

    public override void MarkForGrow()
    {
        markedForGrow = true;
        gameObject.SetActive(true);
    }

    public override void SetOpaque()
    {
        mr.materials = clThemeManager.GetInstance().obstacleOpaque[(int)colorIndex].matList;
        if (shadow)
        {
            shadow.enabled = true;
        }
    }

    public override void SetTransparent()
    {
        mr.materials = clGameRefs.pEngine.pScript.maestro.matObstacleTransparent;
        if (shadow)
        {
            shadow.enabled = false;
        }
    }

    public override void MarkForDisable()
    {
        markedForDisable = true;
    }

    public override void Explode()
    {
        clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_BREAK_OBSTACLE, 1, null);

        PlayExplosionSound();

        // Only the STATIC type reacts beyond the mission event and sound; other types are left as
        // they are.
        switch (obstacleType)
        {
            case eObstacleType.STATIC:
                Hide();

                mFireParticle("OBS_Static", theCollider.transform.position, theCollider.transform.rotation);

                // In head-start mode, a barrier that has not yet scored still awards its point
                // when it explodes.
                if ((clGameRefs.pEngine.pScript.jumper.headStartMode) && (!hasGivenScore))
                {
                    clMaestro.IncreaseScore();
                }

                break;
        }
    }

	public override void PlaceBestScoreLocator()
	{
		clGameRefs.pEngine.pScript.maestro.bestScoreLocator.Activate(this.transform);
	}
}
