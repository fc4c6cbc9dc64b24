/*
 * Provides the shared life cycle of pooled enemies and pickups. Start caches the dispenser,
 * maestro and jumper and subscribes to the global pause notifications, which Finish removes. Init
 * takes a fresh GUID on each spawn. Kill is the common return-to-pool path that subclasses call.
 * Subclasses supply StartEnemy, KillFX and the pause hooks.
 */
using UnityEngine;

public abstract class clEnemyBase : MonoBehaviour
{
	/// <summary>
	/// The factory assigns this state to every new clone and skips objects in it in its Process
	/// loop; Kill sets it again.
	/// </summary>
	public const int STATE_LIMBO = -333;

	public bool isAvailable = true;
	public int id;
	public int GUID;
	public bool isDoneWithPlayer;
	public int currentState;
	public int factoryType;
	public int enemyDifficultyLevel;
	public Transform pParticles;

	public clEnemyDispenser enemyDispenser;
	public clMaestro maestro;
	public clJumper jumper;

	public virtual void Start ()
	{
		enemyDispenser = clGameRefs.pEngine.pScript.enemyDispenser;
		maestro = clGameRefs.pEngine.pScript.maestro;
		jumper = clGameRefs.pEngine.pScript.jumper;

		clNotificationCenter.AddObserver (this, "NTF_GLB_PAUSE_ANIMATIONS");
		clNotificationCenter.AddObserver (this, "NTF_GLB_UNPAUSE_ANIMATIONS");
	}

	public virtual void Finish ()
	{
		clNotificationCenter.RemoveObserver (this, "NTF_GLB_PAUSE_ANIMATIONS");
		clNotificationCenter.RemoveObserver (this, "NTF_GLB_UNPAUSE_ANIMATIONS");
	}

	public virtual void Init ()
	{
		GUID = clGameRefs.pEngine.pScript.enemyFactory.GetNewGUID ();
	}

	public virtual void Process ()
	{
	}

	public virtual void GoUnder ()
	{
	}

	public void Kill ()
	{
		// Both receivers get the pool index id before KillFX runs; the dispenser only lowers its
		// enemy count for non-coin types.
		enemyDispenser.NotifyEnemyHasBeenKilled (id);
		maestro.NotifyEnemyHasBeenKilled (id);
		KillFX ();
		isAvailable = true;
		isDoneWithPlayer = false;
		currentState = STATE_LIMBO;
	}

	public virtual void Clear ()
	{		
	}

	public virtual void Lock ()
	{		
	}

	public abstract void StartEnemy (int maestroNode, int param);
	public abstract void KillFX ();
	public abstract void PauseAnimations ();
	public abstract void UnPauseAnimations ();

	/**
	* player advice functions. if the enemy accepts player contact will occur at PlayerContact
	*/
	public virtual void NotifyPlayerContact ()
	{		
	}

	public virtual void NotifyTakeDamage (float damageVal)
	{
	}

	public bool IsAvailable ()
	{
		return isAvailable;
	}

	public bool IsDoneWithThePlayer ()
	{
		return isDoneWithPlayer;
	}

	protected void mFireParticle (string aParticle, Vector3 aPosition, bool aLocal)
	{
		bool lLocal = true;
		// An empty name spawns nothing; otherwise the prefab is loaded from Resources under
		// Particles/PAR_ followed by the name.
		if (aParticle.Length > 0)
		{
			string lParticle = string.Concat ("Particles/PAR_", aParticle);
			GameObject newParticle = Instantiate (Resources.Load (lParticle)) as GameObject;

			if (newParticle != null)
			{
				newParticle.name = aParticle;
				// aPosition is a world position when aLocal is false, and a local offset under
				// pParticles when it is true.
				if (aLocal == false)
				{
					newParticle.transform.parent = clGameRefs.pEngine.pTransform;
					newParticle.transform.position = aPosition;

				}
				else
				if (aLocal == lLocal)
				{
					if (pParticles != null)
					{
						newParticle.transform.parent = this.pParticles;
						newParticle.transform.localPosition = aPosition;
					}
					else
					{
						Debug.Log ("Wanted local particles but no particles folder available. cretate one for object:" + this.gameObject.name);
					}
				}
			}
		}
	}

	public void NTF_GLB_PAUSE_ANIMATIONS ()
	{
		PauseAnimations ();
	}

	public void NTF_GLB_UNPAUSE_ANIMATIONS ()
	{
		UnPauseAnimations ();
	}
}
