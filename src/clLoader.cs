/*
 * Runs the startup screen. Start shows the splash and, on mobile, begins Game Center sign-in and
 * waits in Login until the callback or five seconds pass. Update then drives mTitle, which calls
 * mLoad once per frame to run one stage and show a percentage. After the last stage it fades to
 * white, starts the game manager and destroys its own object.
 */
using UnityEngine;

public class clLoader : MonoBehaviour {

	//
	//	ENUMERATE
	//
	private enum enPrgCtrl {Null, Login, Title, Logo}
	private enum enTitleCtrl {Null, FadeIn, Load, FadeOut}

	//
	//	CONST
	//
	private const int cLOAD_STEP_COUNT	= 10;
	private const int cFONT_SIZE_DEFAULT	= 60;

	//
	//	PUBLIC STRUCTURES
	//
	public struct stLoadStep {
		/// <summary>
		/// Frames spent in the audio stage, used only for its partial progress.
		/// </summary>
		public int pInner;
		/// <summary>
		/// Next stage mLoad runs, 0 to 9, and 10 once loading is finished.
		/// </summary>
		public int pOuter;
	}

	//
	//	PUBLIC DATA MEMEBERS
	//
	public GUITexture pSplashTitle;
	public GUIText pText;
	
	//
	//	PRIVATE DATA MEMBERS
	//
	private enPrgCtrl pPrgCtrl;
	private enTitleCtrl pTitleCtrl;
	private stLoadStep pLoadStep;

	private float pLogoTime;
	private float pLoginTime;

	private int pAR;

	//
	//	INTERNAL CREATION
	//
	void mFireParticle(string aParticle) {
		// Loads Resources prefab Particles/PAR_ plus the name and parents it under the playfield's
		// particle folder, so the playfield must already exist.
		if (aParticle.Length > 0) {
			string name = "Particles/PAR_" + aParticle;
			GameObject obj = Instantiate(Resources.Load(name)) as GameObject;
			if (obj != null) {
				obj.name = aParticle;
				obj.transform.parent =  clGameRefs.pPlayfield.pScript.mGetParentFolder(clGameDefs.cGAME_ELEMENT_PARTICLE);
				obj.transform.position = new Vector3(0.0f, 0.0f, -50.0f);
			}
		}
	}

	//
	void mFireParticles() {
		mFireParticle("Coin");

		for (int i = 0; i < clGameDefs.cPARTICLE_PAD_HIT.Length; i++) {
			mFireParticle(clGameDefs.cPARTICLE_PAD_HIT[i]);
		}

		mFireParticle("MenuRewardCollect");
		mFireParticle("PlayerExplode");
		mFireParticle("PadHit_Black");
		mFireParticle("PhotoFlash");
		mFireParticle("StartSpinner");
		mFireParticle("PrizeFlash");
		mFireParticle("GiftConfeti");
		mFireParticle("UnlockConfeti");
		mFireParticle("HeadStartBurst");
		mFireParticle("OBS_Static");
		mFireParticle("OBS_Rotator");
		mFireParticle("OBS_MachineUpDown");
		mFireParticle("OBS_MachineBackForth");
		mFireParticle("OBS_Spikes");
		mFireParticle("OBS_DropDead");
		mFireParticle("OBS_Scaller");
		mFireParticle("OBS_StaticUp");
	}

	void mCreateSoundManager() {
		// Each manager factory instantiates a Resources prefab, renames the clone and stores its
		// component in clGameRefs for other code to reach.
		string name = "Managers/SoundManager";
		GameObject obj = Instantiate(Resources.Load(name)) as GameObject;
		obj.name = "SoundManager";
		clGameRefs.pSoundManager = obj.GetComponent<clSoundManager>();
	}

	void mCreateProfileManager() {
		string name = "Managers/ProfileManager";
		GameObject obj = Instantiate(Resources.Load(name)) as GameObject;
		obj.name = "ProfileManager";
		clGameRefs.pProfileManager = obj.GetComponent<clProfileManager>();
	}

	void mCreateAdManager() {
		string name = "Managers/AdManager";
		GameObject obj = Instantiate(Resources.Load(name)) as GameObject;
		obj.name = "AdManager";
		clGameRefs.pAdManager = obj.GetComponent<clAdManager>();
    }

	void mCreateGameManager() {
		string name = "Managers/GameManager";
		GameObject obj = Instantiate(Resources.Load(name)) as GameObject;
		obj.name = "GameManager";
		clGameRefs.pGameManager = obj.GetComponent<clGameManager>();
	}

	void mCreatePlayfield() {
		GameObject obj = Instantiate(Resources.Load("Playfield")) as GameObject;
		obj.name = "Playfield";
		
		// The playfield and engine are kept through a clGenericHolder that takes the object by
		// ref.
		clGameRefs.pPlayfield = new clGenericHolder<clPlayfield>();
		clGameRefs.pPlayfield.mAssign(ref obj);
	}

	void mCreateGameEngine() {
		GameObject obj = Instantiate(Resources.Load("Engine")) as GameObject;
		obj.name = "Engine";
		
		clGameRefs.pEngine = new clGenericHolder<clEngine>();
		clGameRefs.pEngine.mAssign(ref obj);
	}

	//
	void mCreateTelbeTor() {
		// Reads the profile manager, so this depends on stage 0; no-ads players skip the promo
		// request.
		if (clGameRefs.pProfileManager.mGetNoAds() == true) {
			return;
		}

		TelbetorPromo.RequestTelbetorPromo();
	}

	//
	//	MAIN PROCCESS
	//
	void mLoad() {
		// Runs one stage per call; stage 1 repeats until audio reports done, adding pInner * 10 /
		// 3 in integer math. For example, outer 1 and inner 2 show 10 + 6 = 16.
		int stepAddition = 0;
		int stepOuter = 0;
		
		switch(pLoadStep.pOuter){
			case 0:
			mCreateProfileManager();
			mCreateSoundManager();			
			pLoadStep.pOuter ++;
			break;
			
			case 1:
			bool isDone = clGameRefs.pSoundManager.mLoadAudio();
				
			pLoadStep.pInner ++;
			stepAddition = (pLoadStep.pInner *cLOAD_STEP_COUNT) /3;

			if(isDone){
				// Moving on clears the inner counter and drops the partial progress.
				pLoadStep.pOuter ++;
				pLoadStep.pInner = 0;
				stepAddition = 0;
			}
			break;
							
		case 2:
			// Particles are parented under the playfield made just before them, so this order
			// matters.
			mCreateTelbeTor();
			mCreatePlayfield();			
			mFireParticles();
	        pLoadStep.pOuter ++;
	        break;
			
		case 3:
			mCreateAdManager();	        
	        pLoadStep.pOuter ++;
	        break;
				
		case 4:
			clGameData.mInitiate();
			pLoadStep.pOuter ++;
			break;

	    case 5:
		    pLoadStep.pOuter ++;
		    break;
	        
		case 6:
			mCreateGameManager();
			pLoadStep.pOuter ++;
			break;

	    case 7:
			pLoadStep.pOuter ++;
			break;

        case 8:
			pLoadStep.pOuter ++;
		    break;
        
		case 9:			
	        // Leaving Load stops further mLoad calls; pOuter becomes 10, so the text reads 100.
	        pTitleCtrl = enTitleCtrl.FadeOut;
			pLoadStep.pOuter ++;
			break;
		}

		stepOuter = (pLoadStep.pOuter * 100) / cLOAD_STEP_COUNT;
		pText.text = (stepOuter + stepAddition).ToString();
	}

	//
	//	LOGIN
	//
	void mLogin() {
		pLoginTime += Time.deltaTime;
		// Without the Game Center callback, loading starts after five seconds anyway.
		if(pLoginTime > 5) {
			pText.enabled = true;
			pTitleCtrl = enTitleCtrl.Load;
			pPrgCtrl = enPrgCtrl.Title;
		}
	}

	//
	//	LOGO - TITLE
	//
	void mTitle() {
		switch(pTitleCtrl) {
			case enTitleCtrl.FadeIn:
                if (!clScreenFader.mFade(-10, Color.black, 1f, 0f, 0.5f, true)) {
					pTitleCtrl = enTitleCtrl.Load;
				}
				if(!pSplashTitle.enabled){
					pSplashTitle.enabled = true;
					pText.enabled = true;
				}
			break;
			
			case enTitleCtrl.Load:
				mLoad();
			break;

			case enTitleCtrl.FadeOut:
                // Proceeds once mFade returns false, then starts the game manager made in stage 6
                // and clears the loader's global reference.
                if (!clScreenFader.mFade(-10, Color.white, 0f, 1f, 0.5f, false)) {
					pText.enabled = false;
					pSplashTitle.enabled= false;
					clGameRefs.pGameManager.mStart();
					clGameRefs.pLoader = null;
					
					pTitleCtrl = enTitleCtrl.Null;
					pPrgCtrl = enPrgCtrl.Null;
					
					Destroy(gameObject);
				}
			break;
		}
	}

	//
	//	GAME CENTER AUTHENTICATION CALLBACK
	//
	public void mGameCenterAuthenticateCallback() {
		// Acts only while still in Login, so a callback after the timeout changes nothing.
		if(pPrgCtrl == enPrgCtrl.Login)
		{
			pText.enabled = true;
			pTitleCtrl = enTitleCtrl.Load;
			pPrgCtrl = enPrgCtrl.Title;
		}
	}
 
	//
	//	INTERNAL
	//
	void Awake() {
		clGameRefs.pLoader = GetComponent<clLoader>();
	}

	void Start () {
		pSplashTitle.texture = Resources.Load("SplashScreens/Splash_iPhoneX") as Texture2D;

		// Camera aspect over 0.46 sets the splash's y scale; e.g. aspect 0.5625 gives about 1.22,
		// while isGalaxyS8Plus keeps it at 1.
		var cameraAspectRatio = Camera.main.aspect;
		var imageAspectRatio = 0.46f;
		var scale = 1f;
		
		pSplashTitle.transform.position = new Vector3(0.5f, 0.5f, 0);
		pSplashTitle.transform.localScale = new Vector3(scale, clMenuCamera.isGalaxyS8Plus ? scale : (cameraAspectRatio * scale)/ imageAspectRatio, 0);

		pSplashTitle.enabled = true;


		pText.transform.position = new Vector3(0.9f, 0.05f, 1);
		pText.transform.localScale = new Vector3(0.17f, 0.17f, 0);

		pLoadStep.pOuter = 0;
		pLoadStep.pInner = 0;
		
		// Only mobile goes through login; elsewhere loading starts at once.
		if (clAuxFunctions.mIsMobile()) {
			clGameCenterWrapper.pInstance.mInitialize();
			pTitleCtrl = enTitleCtrl.Null;
			pPrgCtrl = enPrgCtrl.Login;
		} else {
			pText.enabled = true;
			pTitleCtrl = enTitleCtrl.Load;
			pPrgCtrl = enPrgCtrl.Title;
		}
	}
	
	void Update () {
		switch(pPrgCtrl){
			case enPrgCtrl.Login:  mLogin(); break;
			case enPrgCtrl.Title:  mTitle(); break;
		}
	}
}
