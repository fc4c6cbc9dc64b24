/*
 * Defines the profile record that the profile manager keeps in memory and writes to disk. A clData
 * object is made of small structs for preferences, score, level, shop, rating, store, statistics,
 * timed rewards and the daily reward. The clData constructor supplies the first-run defaults,
 * which also stay in effect for any field the save file does not hold.
 */
using UnityEngine;
using System;

public class clProfileManagerDefs {
	//------------------------------------------------------------------------------------------------------------------
	// CONSTANTS!
	//------------------------------------------------------------------------------------------------------------------
    public const int cDATA_VERSION  = 1;
    /// <summary>
    /// File name appended to the application save path by the profile manager.
    /// </summary>
    public const string cDATA_FILENAME  = "profiles.dat";
	/// <summary>
	/// Length of both daily-reward arrays and the number of entries read and written for each.
	/// </summary>
	public const int cDR_SLOT_CNT = 5;

	public clProfileManagerDefs() {

	}
	
	//------------------------------------------------------------------------------------------------------------------
	// DATA!
	//------------------------------------------------------------------------------------------------------------------
	public class clData {
		public clData() {
            pVersion         = cDATA_VERSION;
            pTutorial        = true;

			pPrefs.pLanguage = 0;
			pPrefs.pNightMode = false;

			pScore.pPrevious = 0;
			pScore.pCurrent  = 0;
			pScore.pBest     = 0;
			pScore.pNewBest  = false;

			pLevel.pNumber = 0;

			pShop.pTokens     = 0;
			pShop.pJumpPoints = 0;
			pShop.pIndex      = 0;
			pShop.pCoinsX2 	  = false;
			// Sized 106 to match the fixed loops in the profile manager; product 0 starts owned,
			// so it is never a purchase candidate unless its flag is cleared.
			pShop.pProduct    = new bool[106];
			pShop.pProduct[0] = true;

			pStore.pNoAds = false;

			pRate.pEnabled = true;
			// pActive is not saved, so every session starts with the rating prompt active for one
			// showing.
			pRate.pActive  = true;
			pRate.pReview  = false;
            pRate.pCount = 0;

			pStats.gamesPlayed = 0;
			pStats.avgScore = 0.0f;
			pStats.timePlayed = 0.0;
			pStats.tokensCollected = 0;
			pStats.dashCount = 0;

			// Timed rewards start at the moment the profile is created, so on a fresh profile each
			// of these target times already lies at or before the current time.
			pDates.pVideoRewardTime = DateTime.Now;
			pDates.pMissionTime = DateTime.Now;
			pDates.pGiftTime = DateTime.Now;

			// -1 means no day index has been set yet; loading a file replaces it with the stored
			// value.
			pDailyReward.pCurrentDayIndex = -1;
			pDailyReward.pCollected = new bool[cDR_SLOT_CNT];
			for(int idx=0 ; idx < cDR_SLOT_CNT; ++idx)
			{
				pDailyReward.pCollected[idx] = false;
			}
			pDailyReward.pDailyRewardTargetTime = new DateTime[cDR_SLOT_CNT];
			for(int idx=0 ; idx < cDR_SLOT_CNT; ++idx)
			{
				// Slot idx gets the current time plus 24*idx hours: slot 0 now, slot 1 a day
				// later, and so on up to slot 4 at 96 hours.
				pDailyReward.pDailyRewardTargetTime[idx] = DateTime.Now.AddHours( 24*idx );
			}
		}

        public int						pVersion;
        public bool                     pTutorial;
		public stPrefs					pPrefs;
		public stScore					pScore;
		public stLevel					pLevel;
		public stShop					pShop;

		public stRate					pRate;
		public stStore					pStore;

		public stStats					pStats; //subject to saving/loading
		public stDates					pDates; //subject to saving/loading

		public stDailyReward			pDailyReward;
	}

	//------------------------------------------------------------------------------------------------------------------
	// PREFERENCES!
	//------------------------------------------------------------------------------------------------------------------
	public struct stPrefs {
		public int pLanguage;
		public bool pNightMode;
	}

	//------------------------------------------------------------------------------------------------------------------
	// SCORE!
	//------------------------------------------------------------------------------------------------------------------
	public struct stScore {
		public int pPrevious;
		public int pCurrent;
		public int pBest;
		/// <summary>
		/// The only score field that is not saved to the file.
		/// </summary>
		public bool pNewBest;
	}

	//------------------------------------------------------------------------------------------------------------------
	// LEVEL!
	//------------------------------------------------------------------------------------------------------------------
	public struct stLevel {
		public int pNumber;
	}

	//------------------------------------------------------------------------------------------------------------------
	// SHOP!
	//------------------------------------------------------------------------------------------------------------------
	public struct stShop {
		public int pTokens;
		public int pJumpPoints;
		public int pIndex;
		public bool pCoinsX2;
		/// <summary>
		/// A reference type inside a struct: copying stShop copies the array reference, not the
		/// flags.
		/// </summary>
		public bool[] pProduct;
	}

	//------------------------------------------------------------------------------------------------------------------
	// REVIEW!
	//------------------------------------------------------------------------------------------------------------------
	public struct stRate {
		public bool pEnabled;
		/// <summary>
		/// Not saved; the constructor resets it to true every session.
		/// </summary>
		public bool pActive;
		public bool pReview;
        public int pCount;
	}

	//------------------------------------------------------------------------------------------------------------------
	// STORE!
	//------------------------------------------------------------------------------------------------------------------
	public struct stStore {
		public bool pNoAds;
	}

	//------------------------------------------------------------------------------------------------------------------
	// STATS
	//------------------------------------------------------------------------------------------------------------------
	public struct stStats {
		public int gamesPlayed; //corresponds to highest game run
		public float avgScore; //not used yet
		public double timePlayed; //gametimer is given value
		public int tokensCollected; //kept track via the persisted data
		public int dashCount; //added by dash up or powertoken
	}

	/// <summary>
	/// The three times are saved as ticks, in this field order.
	/// </summary>
	public struct stDates {
		public DateTime pVideoRewardTime;
		public DateTime pMissionTime;
		public DateTime pGiftTime;
	}

	//------------------------------------------------------------------------------------------------------------------
	// Daily Reward (cycles every 5 days)
	//------------------------------------------------------------------------------------------------------------------
	public struct stDailyReward {
		public int pCurrentDayIndex;	// e.g. 0 to 4
		/// <summary>
		/// Both arrays are created with cDR_SLOT_CNT entries and indexed by day.
		/// </summary>
		public bool[] pCollected;		// true/false array
		public DateTime[] pDailyRewardTargetTime;	// this is when as 'active' something moves to 'ready to collect'.
	}
}
