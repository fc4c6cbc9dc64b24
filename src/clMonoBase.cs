/*
 * Instantiates particle prefabs from the Resources folder and removes them again, as a base for
 * other behaviours to inherit. Effects go either into world space under the playfield's parent
 * folder, or into local space as children of the pParticles transform. Only the effects under
 * pParticles can be found later by mKillParticle and mKillAllParticles, which match on the
 * instance name that mFireParticle sets. Awake caches the transform into pTransform, so a subclass
 * that overrides Awake must call the base version to keep it set.
 */
using UnityEngine;
using System;

public class clMonoBase : MonoBehaviour {
	//------------------------------------------------------------------------------------------------------------------
	// DEFAULT(ING)!
	//------------------------------------------------------------------------------------------------------------------
	public virtual void mDefaults(int aType, int aID) { }
	
	//------------------------------------------------------------------------------------------------------------------
	// RESET!
	//------------------------------------------------------------------------------------------------------------------
	public virtual void mReset() { }
	
	//------------------------------------------------------------------------------------------------------------------
	// PARTICLE(ING)!
	//------------------------------------------------------------------------------------------------------------------
	protected void mFireParticle(string aParticle, Vector3 aPosition, Quaternion aRotation, bool aLocal, bool aQuality) {
		// When aQuality is true the effect counts as optional and is skipped entirely at low
		// quality; effects fired with aQuality false always spawn.
		if (aQuality && (clGameData.pQuality == clGameData.enGameQuality.Low)) { return; }
		if (aParticle.Length > 0) {
			// The particle name maps to a prefab path, e.g. "Spark" loads "Particles/PAR_Spark".
			string sPath = "Particles/PAR_" + aParticle;

			UnityEngine.Object aPrefab = Resources.Load(sPath);
			GameObject aObject = aPrefab != null ? Instantiate(aPrefab) as GameObject : null;
			if (aObject != null) {
				// Renaming to the plain particle name drops the "(Clone)" suffix that Instantiate
				// adds, so mKillParticle can find the instance by an exact ordinal comparison.
				aObject.name = aParticle;

				if (!aLocal) {
					aObject.transform.parent   = clGameRefs.pPlayfield.pScript.mGetParentFolder(clGameDefs.cGAME_ELEMENT_PARTICLE);
					aObject.transform.position = aPosition;
					aObject.transform.rotation = aRotation;
				} else {
					if (aLocal == true) {
						// If pParticles is unset, a local effect is still created but stays at the
						// scene root with the prefab's own placement.
						if (pParticles != null) {
							aObject.transform.parent        = pParticles;
							aObject.transform.localPosition = aPosition;
							aObject.transform.localRotation = aRotation;
						}
					}
				}
			}
		}
	}

	//------------------------------------------------------------------------------------------------------------------
	protected void mFireParticle(string aParticle, Vector3 aPosition, bool aLocal, bool aQuality) {
		// Works like the overload above but leaves the prefab's own rotation untouched.
		if (aQuality && (clGameData.pQuality == clGameData.enGameQuality.Low)) { return; }
		if (aParticle.Length > 0) {
			string sPath = "Particles/PAR_" + aParticle;

			UnityEngine.Object aPrefab = Resources.Load(sPath);
			GameObject aObject = aPrefab != null ? Instantiate(aPrefab) as GameObject : null;
			if (aObject != null) {
				aObject.name = aParticle;
				
				if (!aLocal) {
					aObject.transform.parent   = clGameRefs.pPlayfield.pScript.mGetParentFolder(clGameDefs.cGAME_ELEMENT_PARTICLE);
					aObject.transform.position = aPosition;
				} else {
					if (aLocal == true) {
						if (pParticles != null) {
							aObject.transform.parent        = pParticles;
							aObject.transform.localPosition = aPosition;
						}
					}
				}
			}
		}
	}

	//------------------------------------------------------------------------------------------------------------------ 
	protected void mKillParticle(string aParticle, bool aImmediately) {
		if (pParticles == null) { return; }
		foreach (Transform aPart in pParticles) {
			// Every child with a matching name is handled, not just the first; Unity's Destroy
			// takes effect at the end of the frame, so the children being enumerated are not
			// removed mid-loop.
			if (String.CompareOrdinal(aPart.name, aParticle) == 0) {
				if (aImmediately) {
					Destroy(aPart.gameObject);
				} else {
					// Without aImmediately, an effect that has a clAutoDestructParticleSystem is
					// handed to its KillLoop instead of being destroyed here; any other effect is
					// destroyed at once.
					clAutoDestructParticleSystem aDS = aPart.GetComponent<clAutoDestructParticleSystem>();
					if (aDS != null) {
						aDS.KillLoop();
					} else {
						Destroy(aPart.gameObject);
					}
				}
			}
		}
	}

	//------------------------------------------------------------------------------------------------------------------ 
	protected void mKillAllParticles(bool aImmediately) {
		if (pParticles != null) {
			// Walks the children from the last index down to 0; with no children childCount - 1 is
			// -1 and the loop does not run.
			int iAllParticles = pParticles.childCount - 1;
			for (int i = iAllParticles; i >= 0; i--) {
			    Transform aPart = pParticles.GetChild(i);
				if (aImmediately) {
					Destroy(aPart.gameObject);
				} else {
					clAutoDestructParticleSystem aDS = aPart.GetComponent<clAutoDestructParticleSystem>();
					if (aDS != null) {
						aDS.KillLoop();
					} else {
						Destroy(aPart.gameObject);
					}
				}
			}
		}
	}

	//------------------------------------------------------------------------------------------------------------------
	// INIT!
	//------------------------------------------------------------------------------------------------------------------
	public virtual void Awake() {
		// Cached so subclasses can reach the transform through pTransform instead of the transform
		// property.
		pTransform = transform;
	}

	//------------------------------------------------------------------------------------------------------------------
	// ENABLED?
	//------------------------------------------------------------------------------------------------------------------
	public void mEnabled(bool aEnabled) {
		pEnabled = aEnabled;
	}

	//------------------------------------------------------------------------------------------------------------------
	// PROPERTIES! 
	//------------------------------------------------------------------------------------------------------------------
	[HideInInspector] public int pID;
	[HideInInspector] public int pType;
	/// <summary>
	/// Parent for local effects and the only place the kill methods search; set in the inspector.
	/// </summary>
	public Transform pParticles;

	 //-----------------------------------------------------------------------------------------------------------------
	protected bool		 pEnabled;
	protected Transform  pTransform;
	protected float		 pDeltaTime;
}
