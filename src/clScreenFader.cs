/*
 * Draws full-screen coloured overlays whose alpha moves from a start value to an end value over a
 * set time, with one entry per GUI depth. Callers poll the static mFade, which finds the entry for
 * that depth, restarts it when its alpha range changes, or adds a new one. Update advances every
 * active entry and OnGUI draws them. One shared instance is found or created on demand, and it
 * destroys itself once no entries remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class clScreenFader : MonoBehaviour {

	// ---------------------------------------------
	// DEFS
	// ---------------------------------------------

	// ENUMERATOR
	public enum enFadeState {
		Null = 0,
		Fading,
		Done,
	}

	// TYPES
	public struct stFadeGUIAlpha {
		public float pBegin;
		public float pCurrent;
		public float pEnd;
	}
	public struct stFadeGUI {
		public int pDepth;
		public stFadeGUIAlpha pAlpha;
	}
	/// <summary>
	/// A struct, so entries read from pFadeList are copies; every change must be written back into
	/// the list by index or it is lost. pFrequency is 1 / pDuration, and pTime runs from 0 towards
	/// 1 as the lerp factor.
	/// </summary>
	public struct stFade {				
		public bool			pEnabled;
		public enFadeState	pSate;
		public float		pDuration;
		public float		pFrequency;
		public float		pTime;
		public Texture2D	pTexture;
		public stFadeGUI	pGUI;
	}
	public struct stTexture {
		public Color	pColor;
		public Texture2D pT2D;
	}

	// TEXTURE
	private const int cTEXTURE_WIDTH	= 128;
	private const int cTEXTURE_HEIGHT	= 128;
	private const int cTEXTURE_SIZE		= cTEXTURE_WIDTH * cTEXTURE_HEIGHT;

	// ---------------------------------------------
	// FIELDS
	// ---------------------------------------------

	// SINGLETON
	private static clScreenFader pInstance			= null;

	// ENABLER
	private bool pEnabled;

	// LIST
	private List<stFade> pFadeList						= new List<stFade>();
	private List<stTexture> pTextureList				= new List<stTexture>();

	// ---------------------------------------------
	// PROPERTIES
	// ---------------------------------------------	
	private static clScreenFader Instance {
		get {
			// Reuses a component already in the scene and only creates a new object when none
			// exists. The new component's Awake runs inside AddComponent, so it is also kept
			// across scene loads.
			if(pInstance == null) { // not instantiated yet
				// find in scene hierarchy
				pInstance = FindObjectOfType(typeof(clScreenFader)) as clScreenFader;
				if(pInstance == null) { // not in hierarchy, then create instance
					pInstance = new GameObject("ScreenFader").AddComponent<clScreenFader>();
				}
			}//if is null
			return pInstance;
		}
	}

	// ----------------------------------------------
	// METHODS
	// ----------------------------------------------	
	private Texture2D mGetTexture(Color aColor) {

		// Reuses a cached texture when an earlier call passed exactly the same Color value;
		// otherwise it builds, fills, uploads and caches a new 128x128 one. Cached textures live
		// until OnDestroy.
		Texture2D lT2D 								= null;
		
		// VERIFICA SE JA EXISTE
		foreach(stTexture lTexture in Instance.pTextureList) {
			if(lTexture.pColor == aColor) {
				lT2D								= lTexture.pT2D;
				break;
			}
		}

		if(lT2D == null) {

			// CRIA CONTEUDO
			stTexture lTexture						= new stTexture();
			lTexture.pColor							= aColor;
			lTexture.pT2D							= new Texture2D(cTEXTURE_WIDTH, cTEXTURE_HEIGHT, TextureFormat.ARGB32, false);

			// PREENCHE TEXTURA
			Color32[] lColors						= new Color32[cTEXTURE_SIZE];
			for(int count = 0; count < cTEXTURE_SIZE; count++) {
				lColors[count]						= aColor;
			}//for

			// CONFIGURA TEXTURA 2D
			lTexture.pT2D.SetPixels32(lColors);
			lTexture.pT2D.Apply();

			// ADICIONA TEXTURA NA LISTA
			pTextureList.Add(lTexture);

			// RETORNA TEXTURA 2D
			lT2D 									= lTexture.pT2D;
		}

		return lT2D;
	}

	private void mAddFade(int aGUIDepth, Color aColor, float aAlphaBegin, float aAlphaEnd, float aDuration) {

		// CRIA O CONTEUDO
		stFade lFade 					= new stFade();
		lFade.pEnabled					= true;
		lFade.pSate						= enFadeState.Fading;
		lFade.pDuration					= aDuration;
		// A zero duration gives an infinite frequency; Mathf.Lerp clamps its factor to 0..1, so
		// such a fade reaches its end on the first Update.
		lFade.pFrequency				= 1f / aDuration;
		lFade.pTime						= 0;
		lFade.pTexture					= Instance.mGetTexture(aColor); // CARREGA A TEXTURA 2D

		// PREENCHE O CONTEUDO DO FADE
		lFade.pGUI						= new stFadeGUI();
		lFade.pGUI.pDepth				= aGUIDepth;
		lFade.pGUI.pAlpha.pBegin		= aAlphaBegin;
		lFade.pGUI.pAlpha.pCurrent		= aAlphaBegin;
		lFade.pGUI.pAlpha.pEnd			= aAlphaEnd;

		// ADICIONA NA LISTA
		Instance.pFadeList.Add(lFade);
	}

	/// <summary>
	/// Restarts an entry in place; its depth, texture and current alpha are kept, so the colour
	/// passed to mFade has no effect here. The caller must store the ref copy back into the list.
	/// </summary>
	private void mUpdateFade(ref stFade aFade, float aAlphaBegin, float aAlphaEnd, float aDuration) {

		// ATUALIZA O FADE
		aFade.pEnabled					= true;
		aFade.pSate						= enFadeState.Fading;
		aFade.pDuration					= aDuration;
		aFade.pFrequency				= 1f / aDuration;
		aFade.pTime						= 0;

		// PREENCHE O CONTEUDO DO FADE
		aFade.pGUI.pAlpha.pBegin		= aAlphaBegin;
		aFade.pGUI.pAlpha.pEnd			= aAlphaEnd;
	}

	private void mDelFade(int aGUIDepth) {
		// Searches from the end and removes only the first match, i.e. the last entry with that
		// depth; a depth with no entry is ignored.
		for(int count = Instance.pFadeList.Count - 1; count >= 0; count--) { // reverse for
			stFade lFade				= Instance.pFadeList[count];
			if(lFade.pGUI.pDepth == aGUIDepth) {
				Instance.pFadeList.Remove(Instance.pFadeList[count]);
				break;
			}
		}//for
	}

	// -------------------------------------------------

	public static void mFadeKill(int aGUIDepth) {
		Instance.mDelFade(aGUIDepth);
	}

	/// <summary>
	/// Returns true while this depth's fade runs or was just created, and false once it is done.
	/// With aKillWhenDone the finished entry is removed, so a later call with that depth starts a
	/// new fade. Example: calling mFade(10, Color.black, 0, 1, 2, false) every frame adds the fade,
	/// returns true for about two seconds, then returns false.
	/// </summary>
	public static bool mFade(int aGUIDepth, Color aColor, float aAlphaBegin, float aAlphaEnd, float aDuration, bool aKillWhenDone) {

		for(int lCount = 0; lCount < Instance.pFadeList.Count; lCount++) {
			stFade lFade							= Instance.pFadeList[lCount];
			if(lFade.pGUI.pDepth == aGUIDepth) {
				
				// ATUALIZA O FADE
				if((lFade.pGUI.pAlpha.pBegin != aAlphaBegin) || (lFade.pGUI.pAlpha.pEnd != aAlphaEnd)) {
					Instance.mUpdateFade(ref lFade, aAlphaBegin, aAlphaEnd, aDuration);
					Instance.pFadeList[lCount]		= lFade;
				}

				switch(lFade.pSate) {
					case enFadeState.Done: {
						if(aKillWhenDone) {
							Instance.mDelFade(aGUIDepth); // DELETA OBJETO DA LISTA
						}
						break; }
					case enFadeState.Fading: {
						return true; }
				}

				return false;

			}//if found
		}//for

		// ADICIONA NOVO FADE
		Instance.mAddFade(aGUIDepth, aColor, aAlphaBegin, aAlphaEnd, aDuration);

		return true;
	}

	// -------------------------------------------------

	void Awake() {
		// SINGLETON METHODOLOGY
		if(pInstance == null) { // if hasn't instanced yet
			pInstance			= this; // current instance
			DontDestroyOnLoad(gameObject); // don't destroy instance when loading another map/scene.
		}//if hasn't instanced
	}

	void Start() {
		pEnabled				= true;
	}

	void Update() {
		if(pEnabled) {

			for(int count = 0; count < Instance.pFadeList.Count; count++) {
				stFade lFade							= Instance.pFadeList[count];

				// FADE?
				if(lFade.pEnabled) {

					// CONTROLE
					bool lExit							= false;
					// While time is paused, a fixed 0.016 s step keeps fades moving. Example:
					// duration 2 gives frequency 0.5; at 60 fps pTime grows about 0.0083 per frame
					// and reaches 1 after roughly 2 seconds.
					float lDelta 						= Time.timeScale == 0 ? 0.016f : Time.deltaTime;
					lFade.pTime							+= lFade.pFrequency * lDelta;

					// LERP ALPHA
					lFade.pGUI.pAlpha.pCurrent			= Mathf.Lerp(lFade.pGUI.pAlpha.pBegin, lFade.pGUI.pAlpha.pEnd, lFade.pTime);
					// The finish test depends on direction; when begin equals end, the second
					// branch applies and the fade ends on its first Update.
					if(lFade.pGUI.pAlpha.pBegin < lFade.pGUI.pAlpha.pEnd) {
						if(lFade.pGUI.pAlpha.pCurrent >= lFade.pGUI.pAlpha.pEnd) {
							lExit						= true;
						}
					}
					if(lFade.pGUI.pAlpha.pBegin >= lFade.pGUI.pAlpha.pEnd) {
						if(lFade.pGUI.pAlpha.pCurrent <= lFade.pGUI.pAlpha.pEnd) {
							lExit						= true;
						}
					}
					// Done entries stay in the list at their end alpha until mFade with
					// aKillWhenDone or mFadeKill removes them.
					if(lExit) { // done
						lFade.pGUI.pAlpha.pCurrent		= lFade.pGUI.pAlpha.pEnd;
						lFade.pEnabled					= false;
						lFade.pSate						= enFadeState.Done;
					}

					Instance.pFadeList[count]			= lFade;

				}//if pEnabled
			}//for

			// LIST IS EMPTY? KILL!
			if(Instance.pFadeList.Count == 0) {
				// Clearing the static reference makes the next static call find or create a fresh
				// instance.
				pInstance								= null;
				Destroy(gameObject);
			}//if
		}
	}

	void OnGUI() {
		// Each visible entry is tinted by GUI.color over the whole screen; the colour is reset to
		// opaque white afterwards so later GUI drawing is not tinted.
		foreach(stFade lFade in Instance.pFadeList) {
			if(lFade.pGUI.pAlpha.pCurrent > 0) {
				GUI.depth									= lFade.pGUI.pDepth;
				GUI.color									= new Color(1f, 1f, 1f, lFade.pGUI.pAlpha.pCurrent);
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), lFade.pTexture);
				GUI.color									= new Color(1f, 1f, 1f, 1f);
			}
		}//foreach
	}

	void OnDestroy() {
		foreach(stTexture lTexture in pTextureList) {
			Destroy(lTexture.pT2D);
		}
	}

	void OnApplicationQuit() {
		pInstance										= null;
	}
}
