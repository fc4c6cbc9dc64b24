/*
 * Static global state shared by the game: quality, a pause flag, per-run score and frenzy values,
 * game and player flags, and localization. mReset clears the per-run values, leaving only the
 * multiplier at 1 and the game marked active. mInitiate picks the language index from the device
 * locale when no profile data exists and saves it to the profile. Otherwise it reads the saved
 * index, so the locale is consulted only on that first run.
 */
using UnityEngine;

public class clGameData {
		
	public enum enGameQuality { Null, Low, Med, High };

	public static enGameQuality pQuality = enGameQuality.High;

	public enum enGameStart { Null, Tutorial, Normal };

	public struct stFrenzy {
			public int pStage;
			public int pCount;
			public bool pMode;

			public stFrenzy(int aStage, int aCount, bool aMode) {
				pStage = aStage;
				pCount = aCount;
				pMode = aMode;
			}
		}

		
		
		/// <summary>
		/// The engine's Update halts both of its state machines while this is true.
		/// </summary>
		public static bool pPaused = false;


	public struct stProperties {

		public int pScore;
		public int pTokens;
		public int pMultiplier;
		public stFrenzy pFrenzy;



		public stProperties(int aScore, int aTokens, int aMultiplier, stFrenzy aFrenzy) {
			pScore = aScore;
			pTokens = aTokens;
			pMultiplier = aMultiplier;
			pFrenzy.pStage = aFrenzy.pStage;
			pFrenzy.pCount = aFrenzy.pCount;
			pFrenzy.pMode = aFrenzy.pMode;
		}
	}

	/// <summary>
	/// The multiplier starts at 1; every other value starts at zero or false.
	/// </summary>
	public static stProperties pProperties = new stProperties(0, 0, 1, new stFrenzy(0, 0, false));

	public struct stGame {
		
		public enGameStart 	pStart;
		public bool		 	pRunning;
		public bool		 	pActive;
		public bool		 	pRated;
		public bool pPaused;
	}

	public static stGame pGame;

	public struct stPlayer {
			public float   	pIdleTime;
			public int		pSide;
			public Vector3	pPosition;
			public float	pSpeed;
			public int		pDirection;
			public bool     pPerfectLanding;
		}

		public static stPlayer pPlayer;


		public struct stLocalization {
            public string   pCountry;
			public string   pLanguage;
			public int      pLanguageIdx;
		}

		public static stLocalization pLocalization;

		public const string cLANGUAGE_CODE_ENGLISH = "en";
        public const string cLANGUAGE_CODE_PORTUGUES = "pt";
        public const string cLANGUAGE_CODE_FRENCH    = "fr";
        public const string cLANGUAGE_CODE_CHINESE   = "zh";

        public static int cLANGUAGE_IDX_EN = 0;
        public static int cLANGUAGE_IDX_PT = 1;
        public static int cLANGUAGE_IDX_BR = 2;
        public static int cLANGUAGE_IDX_FR = 3;
        public static int cLANGUAGE_IDX_CN = 4;
        public static int cLANGUAGE_LAST_IDX = cLANGUAGE_IDX_FR;

   public static void mReset() {
		pPaused = false;

		// A fresh struct zeroes everything; the lines below then set the multiplier back to 1.
		pProperties = new stProperties();

		pGame = new stGame();
		pGame.pActive = true;

		pProperties.pScore = 0;
		pProperties.pTokens = 0;
		pProperties.pMultiplier = 1;
		pProperties.pFrenzy.pStage = 0;
		pProperties.pFrenzy.pCount = 0;
		pProperties.pFrenzy.pMode = false;


	}

	public static void mInitiate() {

		if(!clGameRefs.pProfileManager.pDataExists) {
	
			pLocalization.pCountry = clAndroidTools.mGetAndroidLocaleCountryCode();
    		pLocalization.pLanguage = clAndroidTools.mGetAndroidLocaleLanguageCode();
    		Debug.Log("Country: " +  pLocalization.pCountry + " Language: " + pLocalization.pLanguage);

			// For language "pt", country "PT" maps to the PT index and any other country, e.g.
			// "BR", maps to index 2. "fr" maps to the FR index, and every other language,
			// including "zh", falls back to English.
			switch(pLocalization.pLanguage) {
                case cLANGUAGE_CODE_PORTUGUES:
                        switch(pLocalization.pCountry) {
                    	        case "PT":
                    		        pLocalization.pLanguageIdx = cLANGUAGE_IDX_PT;
                    	        break;
                    	    default:
                    	        pLocalization.pLanguageIdx = cLANGUAGE_IDX_BR;
                    	        break;
                        }
                        break;

                    case cLANGUAGE_CODE_FRENCH:
                        pLocalization.pLanguageIdx = cLANGUAGE_IDX_FR;
                    break;

                    default:
                        pLocalization.pLanguageIdx = cLANGUAGE_IDX_EN;
                        break;
			    }
			    // The chosen index is saved so that later launches take the else branch.
			    clGameRefs.pProfileManager.mSetPrefsLanguage(pLocalization.pLanguageIdx);    
		} else {
			pLocalization.pLanguageIdx = clGameRefs.pProfileManager.mGetPrefsLanguage();  
		}
	}

}
