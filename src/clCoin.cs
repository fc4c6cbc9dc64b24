/*
 * Drives a pooled coin pickup that sits in a coin slot of a step. StartEnemy parents the coin to
 * the step, computes a hidden position inPos and a shown position outPos, then lets Process run a
 * state machine. A hidden coin grows once the player is within 55 units, sliding from inPos to
 * outPos. It stays visible until the player is more than 60 units away, then shrinks back and
 * returns itself to the pool through Kill. Collecting it through NotifyTakeDamage adds tokens,
 * reports the currency mission event and also ends with Kill.
 */
using UnityEngine;

public class clCoin : clEnemyBase
{
	public const int STATE_HIDDEN = 0;
	public const int STATE_GROW = 1;
	public const int STATE_VISIBLE = 2;
	public const int STATE_SHRINK = 3;
	public const int STATE_DIE = 332;
	public const int STATE_DEAD = 100;

	public bool hasAttacked;

	public MeshRenderer mr;
	public BoxCollider collider;
	public SpriteRenderer theShadow;
	public GameObject particles;

	public Vector3 outPos;
	public Vector3 inPos;
	public float currentInterpolationValue;
	public bool markedForGrow;

	public int stepID;
	public int coinSlotID;

	/// <summary>
	/// Counts Process calls before the collider is switched off. Start sets it to 3 with the
	/// collider enabled, while StartEnemy and MarkForGrow set it to zero so no delayed disable
	/// happens.
	/// </summary>
	public int delayedColliderDisableCounter;

	public override void Start ()
	{
		base.Start ();

		collider.enabled = true;
		delayedColliderDisableCounter = 3;

		mr.enabled = false;
		theShadow.enabled = false;
		particles.SetActive (false);
	}

	public override void Finish ()
	{
		base.Finish ();
	}

	public override void PauseAnimations ()
	{

	}

	public override void UnPauseAnimations ()
	{

	}

	public override void Init ()
	{
		base.Init ();

		// Marks the pooled slot as in use; Kill in the base class sets it back to true.
		isAvailable = false;
		currentState = STATE_HIDDEN;

		hasAttacked = false;
	}

	public override void GoUnder ()
	{
		base.GoUnder ();

		mr.enabled = false;
		theShadow.enabled = false;
		particles.SetActive (false);
	}

	public override void StartEnemy (int maestroNode, int param)
	{
		delayedColliderDisableCounter = 0;

		//store the step and the coin slot in the selected step
		stepID = maestroNode;
		coinSlotID = param;

		//always attach these to the right step, coins have no attach points??
		this.gameObject.transform.parent = maestro.stepsArray[stepID].gameObject.transform;

		Vector3 stepForwardDir = maestro.stepsArray[stepID].startAttachPoint.transform.position - maestro.stepsArray[stepID].endAttachPoints[0].transform.position;
		Vector3 stepSideDir = maestro.stepsArray[stepID].endAttachPoints[2].transform.position - maestro.stepsArray[stepID].endAttachPoints[0].transform.position;

		//set out position
		outPos = maestro.stepsArray[stepID].patternData.coinSlots[coinSlotID].transform.localPosition;
		// inPos lies 0.51 from the slot position along the step's side direction, which is the
		// opposite of the up vector passed to LookRotation below.
		inPos = outPos + stepSideDir.normalized * 0.51f;

		transform.rotation = Quaternion.LookRotation (stepForwardDir.normalized, -stepSideDir.normalized);

		mr.gameObject.transform.localRotation = Quaternion.identity;
		
		currentInterpolationValue = 0;

		// Hide clears markedForGrow, so MarkForGrow must come after it or the coin would stay in
		// STATE_HIDDEN.
		Hide ();

		MarkForGrow ();

		transform.localPosition = inPos;
	}

	public override void Process ()
	{
		if (delayedColliderDisableCounter > 0)
		{
			if (markedForGrow)
			{
				delayedColliderDisableCounter = 0;
			}
			else
			{
				delayedColliderDisableCounter--;
				if (delayedColliderDisableCounter == 0)
				{
					collider.enabled = false;
				}
			}
		}
		
		switch (currentState)
		{
			case STATE_HIDDEN:
				//check if marked for grow and grow or
				if (markedForGrow)
				{
					float distance = Vector3.Distance (clJumper.staticPlayerPosition, transform.position);

					// The coin only appears near the player; this check repeats on each Process
					// call until the distance drops below 55.
					if (distance < 55)
					{
						markedForGrow = false;
		            	Grow ();
					}
				}
				break;
			case STATE_GROW:
				//interpol
				currentInterpolationValue += 6.0f * Time.deltaTime * clEngine.scrollFactor;
				if (currentInterpolationValue >= 1)
				{
					currentInterpolationValue = 1;
					currentState = STATE_VISIBLE;
					// Hide disabled the collider and Grow leaves it off, so a growing coin has no
					// active collider until it is fully out.
					collider.enabled = true;
				}

				transform.localPosition = Vector3.Lerp(inPos, outPos, currentInterpolationValue);
				break;
			case STATE_VISIBLE:
				float distanceFromPlayer = Vector3.Distance (clJumper.staticPlayerPosition, transform.position);
				if (distanceFromPlayer > 60)
				{
					Shrink ();
				}
				break;
			case STATE_SHRINK:
				//interpol
				currentInterpolationValue += 5.0f * Time.deltaTime * clEngine.scrollFactor;
				if (currentInterpolationValue >= 1)
				{
					currentInterpolationValue = 1;

					mr.enabled = false;
					markedForGrow = false;
					theShadow.enabled = false;
					particles.SetActive (false);

					// Kill hands the slot back to the pool and calls KillFX, which reparents the
					// coin away from the step.
					Kill ();
				}
				else
				{
					transform.localPosition = Vector3.Lerp(outPos, inPos, currentInterpolationValue);
				}
				break;
			case STATE_DIE:
				break;
		}
	}

	public void Hide ()
	{		
		collider.enabled = false;
		mr.enabled = false;
		theShadow.enabled = false;
		particles.SetActive (false);
		currentState = STATE_HIDDEN;
		transform.localPosition = inPos;
		markedForGrow = false;
	}

	public void Grow ()
	{
		particles.SetActive (true);
		mr.enabled = true;
		theShadow.enabled = true;
		currentState = STATE_GROW;
		currentInterpolationValue = 0;
	}

	public void Shrink ()
	{
		collider.enabled = false;
		currentState = STATE_SHRINK;
		currentInterpolationValue = 0;
	}

	public void MarkForGrow ()
	{
		markedForGrow = true;
		delayedColliderDisableCounter = 0;
	}

	#region enemy interface overwrites
	public override void KillFX ()
	{		
		collider.enabled = false;
		mr.enabled = false;
		theShadow.enabled = false;
		particles.SetActive (false);
		// Undoes the parenting to a step done in StartEnemy and parks the coin at the factory's
		// default position.
		this.gameObject.transform.parent = clGameRefs.pEngine.pScript.enemyFactory.gameObject.transform;
		transform.localPosition = clEnemyFactory.cDEFAULT_ENEMY_POSITION;
	}

	public override void NotifyPlayerContact ()
	{
		isDoneWithPlayer = true;
	}

    public override void NotifyTakeDamage (float damageVal)
	{
        // Adds one token per coin, or two with MOD_CoinsX2; the mission event amount matches the
        // tokens added.
        clGameData.pProperties.pTokens++;
        if (clEngine.MOD_CoinsX2)
        {
            
            clGameData.pProperties.pTokens++;
            clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_GOT_CURRENCY, 2, null);
        }
        else
        {
            clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_GOT_CURRENCY, 1, null);
        }
		clGameRefs.pSoundManager.mPlaySound (clGameDefs.cSOUND_COIN);
		mFireParticle ("Coin", mr.transform.position, false);
		Kill();
	}
	#endregion

	#region notifications

	public void NTF_ENEMY_HIT (clNotification n)
	{
	}
	#endregion
}
