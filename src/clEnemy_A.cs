/*
 * An enemy that stays hidden until the player comes within 55 units, then rises out of a step's
 * special node. It stays up until the player is more than 60 units away, then sinks back and is
 * killed. Being damaged gives the player a speed burst instead of hurting them. StartEnemy places
 * it and marks it to grow, and Process advances the state machine once per frame. Hide, Grow and
 * Shrink switch state and visuals, and grow and shrink share one 0-to-1 interpolation value.
 */
using UnityEngine;

public class clEnemy_A : clEnemyBase {


	public const int STATE_HIDDEN = 0;
	public const int STATE_GROW   = 1;
	public const int STATE_VISIBLE= 2;
	public const int STATE_SHRINK = 3;
	public const int STATE_DIE    = 332;
	public const int STATE_DEAD   = 100;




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
	public int methodID;

	/// <summary>
	/// Number of Process calls left before the collider is switched off. Start sets it to 3, and
	/// StartEnemy or MarkForGrow zero it.
	/// </summary>
	public int delayedColliderDisableCounter;
	


	// Use this for initialization
	public override void Start () {
		
		base.Start();

		collider.enabled = true;
		// The collider starts enabled and is switched off on the third Process call after this,
		// unless a grow gets marked first.
		delayedColliderDisableCounter = 3;

		mr.enabled = false;

		theShadow.enabled = false;

		particles.SetActive(false);


	}

	public override void Finish () {
		base.Finish();
	}

	public override void PauseAnimations() {
		
	}
	
	public override void UnPauseAnimations() {

	}

	public override void Init () {

		base.Init();


		isAvailable = false;
		currentState = STATE_HIDDEN;
		hasAttacked = false;
	}

	public override void GoUnder () {
		base.GoUnder();
		mr.enabled = false;
		theShadow.enabled = false;
		particles.SetActive(false);
	}

	public override void StartEnemy (int maestroNode, int param) {

		delayedColliderDisableCounter = 0;
		stepID = maestroNode;
		methodID = param;

		// Parenting to the step makes the enemy move with that step.
		transform.parent    = maestro.stepsArray[stepID].transform;

		Vector3 fwd = maestro.stepsArray[stepID].specialNodes[methodID].forward;
		Vector3 down = -maestro.stepsArray[stepID].specialNodes[methodID].up;

		outPos = maestro.stepsArray[stepID].specialNodes[methodID].position;
		// inPos is 0.51 units below the node along the node's down axis. Grow and shrink lerp
		// between inPos and outPos.
		inPos = outPos + down.normalized * 0.51f;

		// The up vector passed is the node's own up, so the enemy faces the node's forward and
		// stands on its surface.
		transform.rotation = Quaternion.LookRotation(fwd.normalized, -down.normalized);
		mr.gameObject.transform.localRotation = Quaternion.identity;

		currentInterpolationValue = 0.0f;

		// Hide clears markedForGrow, so MarkForGrow has to be called after it or the enemy would
		// never grow.
		Hide();

		MarkForGrow();

		transform.position = inPos;
		
	}



	public override void Process() {
		
		// With a counter of 3 and no grow marked, the counter goes 3→2→1→0 and the collider turns
		// off on the third call. A marked grow cancels the countdown and leaves the collider as it
		// is.
		if(delayedColliderDisableCounter > 0) {
			if (markedForGrow) {
				delayedColliderDisableCounter = 0;
			}
			else {
				delayedColliderDisableCounter--;
				if(delayedColliderDisableCounter == 0) {
					collider.enabled = false;
				}
			}

		}

		switch(currentState) {

			case STATE_HIDDEN:
				if(markedForGrow) {
					float playerDistance = Vector3.Distance(clJumper.staticPlayerPosition, transform.position);
					// Grows at under 55 units but shrinks only beyond 60 (see STATE_VISIBLE). The
					// gap keeps a player near the threshold from toggling it every frame.
					if(playerDistance < 55.0f) {
						markedForGrow = false;
						Grow();
					}
				}
				break;
		
			case STATE_GROW:
				// At scrollFactor 1 the rise takes about 1/6 s, and at the turbo value of 2.5 it
				// takes about 1/15 s. The collider comes on only once the enemy is fully out.
				currentInterpolationValue += 6.0f * Time.deltaTime * clEngine.scrollFactor;
				if(currentInterpolationValue >= 1.0f) {
					currentInterpolationValue = 1.0f;
					currentState = STATE_VISIBLE;
					collider.enabled = true;
				}
				transform.position = Vector3.Lerp(inPos, outPos, currentInterpolationValue);
				break;

			case STATE_VISIBLE:
				float playerDistanceV = Vector3.Distance(clJumper.staticPlayerPosition, transform.position);
				if(playerDistanceV > 60.0f) {
					Shrink();
				}
				break;

			case STATE_SHRINK:
				// At a rate of 5 the sink takes 0.2 s at normal speed. On the final frame the
				// enemy is not moved to inPos; it is hidden and killed instead.
				currentInterpolationValue += 5.0f * Time.deltaTime * clEngine.scrollFactor;
				if(currentInterpolationValue >= 1.0f) {
					currentInterpolationValue = 1.0f;
					mr.enabled = false;
					markedForGrow = false ;
					theShadow.enabled = false;
					particles.SetActive(false);
					Kill();
				} else {
					transform.position = Vector3.Lerp(outPos, inPos, currentInterpolationValue);

				}

				break;

			case STATE_DIE:

				break;


		}
		
		
	}

	public void Hide() {
		collider.enabled = false;
		mr.enabled = false;
		theShadow.enabled = false;
		particles.SetActive(false);
		currentState = STATE_HIDDEN;
		transform.localPosition = inPos;
		markedForGrow = false;
	}


	public void Grow() {
		particles.SetActive(true);
		mr.enabled = true;
		theShadow.enabled = true;
		currentState = STATE_GROW;
		currentInterpolationValue = 0.0f;
	}

	public void Shrink() {
		// The collider goes off at the start of the shrink, so a sinking enemy can no longer be
		// hit.
		collider.enabled = false;
		currentState = STATE_SHRINK;
		currentInterpolationValue = 0.0f;
	}

	public void MarkForGrow() {
		markedForGrow = true;
		delayedColliderDisableCounter = 0;
	}

	
	public override void KillFX() {
		collider.enabled = false;
		mr.enabled = false;
		theShadow.enabled = false;
		particles.SetActive(false);
		transform.parent = clGameRefs.pEngine.pScript.enemyFactory.transform;
		// Moves the enemy back under the enemy factory's transform at the factory's default enemy
		// position.
		transform.localPosition = clEnemyFactory.cDEFAULT_ENEMY_POSITION;
	}
	

	public override void NotifyPlayerContact () {
		isDoneWithPlayer = true;
	}


	/// <summary>
	/// Plays the coin sound and particle at the mesh, then starts a player burst of strength 2 with
	/// MOD_DoubleSpeedBurst or 1 without. It also reports a speed-burst mission event before
	/// killing itself.
	/// </summary>
	public override void NotifyTakeDamage (float damageVal) {
		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_COIN);
		mFireParticle("Coin", mr.transform.position, false);
		jumper.TriggerInvincibleBurst((clEngine.MOD_DoubleSpeedBurst?2:1));

		clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_GOT_SPEED_BURST, 1, null);

		Kill();
	}

	public void NTF_ENEMY_HIT(clNotification n)
    {
		
	}


}
