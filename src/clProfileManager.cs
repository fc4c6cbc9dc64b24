/*
 * Holds the player profile in memory and keeps it on disk as a fixed-order binary file in the
 * application save path. Awake builds a default profile, then either loads the existing file or
 * writes the defaults to create it. Game code reads and changes the profile through the getter and
 * setter methods. Only the language, night-mode and rating methods save at once; every other
 * change stays in memory until mSaveData is called. The shop helpers combine the owned-product
 * flags with clSubShop.cProductMetaData and the token or jump-point balance to work out what can
 * still be bought.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class clProfileManager : MonoBehaviour {
    /// <summary>
    /// Values of pRate.pCount at which mGetRate asks for the rating prompt; once the count passes
    /// cRATE_AT_RUN_B the prompt is switched off for good.
    /// </summary>
    private const int cRATE_AT_RUN_A = 10;
    private const int cRATE_AT_RUN_B = 20;
	//------------------------------------------------------------------------------------------------------------------
	// AWAKE!
	//------------------------------------------------------------------------------------------------------------------
	private void Awake() {
		// The defaults are built first, so fields the file does not hold, such as pScore.pNewBest
		// and pRate.pActive, start each session from their constructor values.
		pData     = new clProfileManagerDefs.clData();
		pFilePath = clAuxFunctions.mGetApplicationSavePath() + clProfileManagerDefs.cDATA_FILENAME;
		// Running in Awake means the profile is loaded before any Start method of objects active
		// in the scene is called.
		mInitiate();
	}
	
	//------------------------------------------------------------------------------------------------------------------
	// INITIATE!
	//------------------------------------------------------------------------------------------------------------------
	private void mInitiate() {
		// pDataExists records whether a file was there before this call, so it stays false on a
		// first run even though mSaveData then creates the file.
		pDataExists = File.Exists(pFilePath);
		if (pDataExists) {
			mLoadData();
		} else {
			// A first run writes the defaults, so the next launch takes the load path.
			mSaveData();
		}
	}
	
	//------------------------------------------------------------------------------------------------------------------
	// LOAD GAME DATA!
	//------------------------------------------------------------------------------------------------------------------
	public bool mLoadData() {
		// Returns true only when every field was read; any exception, such as an absent or
		// too-short file, is logged and the method returns false.
		bool bLoaded = false;
		FileStream aStream = null;
		try {
			aStream = new FileStream(pFilePath, FileMode.Open);
			BinaryReader aReader = new BinaryReader(aStream);
			if (aReader != null) {
				// Fields are read in exactly the order and with the types mSaveData writes them;
				// adding or reordering a field means changing both methods together, or older
				// files are read into the wrong fields.
				pData.pVersion   = aReader.ReadInt32();
				pData.pTutorial  = aReader.ReadBoolean();

				pData.pPrefs.pLanguage = aReader.ReadInt32();
				pData.pPrefs.pNightMode = aReader.ReadBoolean();

				pData.pScore.pPrevious = aReader.ReadInt32();
				pData.pScore.pCurrent  = aReader.ReadInt32();
				pData.pScore.pBest     = aReader.ReadInt32();

				pData.pLevel.pNumber = aReader.ReadInt32();

				pData.pShop.pTokens     = aReader.ReadInt32();
				pData.pShop.pJumpPoints = aReader.ReadInt32();
				pData.pShop.pIndex      = aReader.ReadInt32();
				pData.pShop.pCoinsX2 = aReader.ReadBoolean();
				// The product count is fixed at 106 here, in mSaveData and in the clData
				// constructor, so all three must change together.
				for (int i = 0; i < 106; i++) {
					pData.pShop.pProduct[i] = aReader.ReadBoolean();
				}

				pData.pStore.pNoAds = aReader.ReadBoolean();

				pData.pRate.pEnabled = aReader.ReadBoolean();
				pData.pRate.pReview  = aReader.ReadBoolean();
                pData.pRate.pCount = aReader.ReadInt32();

				pData.pStats.gamesPlayed = aReader.ReadInt32();
				pData.pStats.avgScore    = aReader.ReadSingle();
				pData.pStats.timePlayed  = aReader.ReadDouble();
				pData.pStats.tokensCollected = aReader.ReadInt32();
				pData.pStats.dashCount = aReader.ReadInt32();

				// Dates are stored as tick counts only, so loaded values come back with
				// DateTimeKind.Unspecified.
				pData.pDates.pVideoRewardTime = new DateTime(aReader.ReadInt64());
				pData.pDates.pMissionTime = new DateTime(aReader.ReadInt64());
				pData.pDates.pGiftTime = new DateTime(aReader.ReadInt64());

				pData.pDailyReward.pCurrentDayIndex = aReader.ReadInt32();
				// Both daily-reward arrays hold cDR_SLOT_CNT entries, stored as all the flags
				// first and then all the times.
				for(int idx = 0 ;idx < clProfileManagerDefs.cDR_SLOT_CNT; ++idx)
				{
					pData.pDailyReward.pCollected[idx] = aReader.ReadBoolean();
				}
				for(int idx = 0; idx < clProfileManagerDefs.cDR_SLOT_CNT; ++idx)
				{
					pData.pDailyReward.pDailyRewardTargetTime[idx] = new DateTime( aReader.ReadInt64() );
				}
				bLoaded = true;
			}
			aReader.Close();
			aStream.Close();
		} catch (Exception aError) {
			Debug.Log("clSoundManager::mLoadData -> Exception: " + aError.ToString());
		} finally {
			if (aStream != null) aStream.Close();
		}
		return (bLoaded);
	}
	
	//------------------------------------------------------------------------------------------------------------------
    // SAVE GAME DATA!
	//------------------------------------------------------------------------------------------------------------------
	public bool mSaveData() {
		// Rewrites the whole file each time, 249 bytes with the current fields: a Boolean takes 1
		// byte, Int32 and Single take 4, and Double and Int64 take 8, so the 106 product flags
		// alone take 106 bytes.
		bool aSaveComplete = false;
		FileStream aStream = null;
		try {
			// FileMode.Create truncates an existing file, so the new contents fully replace the
			// old.
			aStream = new FileStream(pFilePath, FileMode.Create);
			BinaryWriter aWriter = new BinaryWriter(aStream);
            aWriter.Write(pData.pVersion);
			aWriter.Write(pData.pTutorial);

			aWriter.Write(pData.pPrefs.pLanguage);
			aWriter.Write(pData.pPrefs.pNightMode);
			
			aWriter.Write(pData.pScore.pPrevious);
			aWriter.Write(pData.pScore.pCurrent);
			aWriter.Write(pData.pScore.pBest);
			
			aWriter.Write(pData.pLevel.pNumber);
			
			aWriter.Write(pData.pShop.pTokens);
			aWriter.Write(pData.pShop.pJumpPoints);
			aWriter.Write(pData.pShop.pIndex);

			aWriter.Write(pData.pShop.pCoinsX2);
			for (int i = 0; i < 106; i++) {
				aWriter.Write(pData.pShop.pProduct[i]);
			}

			aWriter.Write(pData.pStore.pNoAds);

			aWriter.Write(pData.pRate.pEnabled);
			aWriter.Write(pData.pRate.pReview);
			aWriter.Write(pData.pRate.pCount);

			aWriter.Write(pData.pStats.gamesPlayed);
			aWriter.Write(pData.pStats.avgScore);
			aWriter.Write(pData.pStats.timePlayed);
			aWriter.Write(pData.pStats.tokensCollected);
			aWriter.Write(pData.pStats.dashCount);

			aWriter.Write(pData.pDates.pVideoRewardTime.Ticks);
			aWriter.Write(pData.pDates.pMissionTime.Ticks);
			aWriter.Write(pData.pDates.pGiftTime.Ticks);

			aWriter.Write(pData.pDailyReward.pCurrentDayIndex);
			for(int idx = 0 ; idx < clProfileManagerDefs.cDR_SLOT_CNT; ++idx)
			{
				aWriter.Write(pData.pDailyReward.pCollected[idx]);
			}
			for(int idx = 0 ; idx < clProfileManagerDefs.cDR_SLOT_CNT; ++idx)
			{
				aWriter.Write(pData.pDailyReward.pDailyRewardTargetTime[idx].Ticks);
			}
			aWriter.Close();
			aStream.Close();
			// Set only after both streams are closed, so true means the whole profile was written
			// without an exception.
			aSaveComplete = true;
		} catch (Exception aError) {
			Debug.Log("clProfiles::mSaveData -> " + "Exception: " + aError.ToString());
		} finally {
			if (aStream != null) aStream.Close();
		}
		return (aSaveComplete);
	}


	//------------------------------------------------------------------------------------------------------------------
    // SET TUTORIAL!
	//------------------------------------------------------------------------------------------------------------------
    public void mSetTutorial(bool aEnabled) {
        // Changes only the in-memory profile; it reaches the file on the next mSaveData call.
        pData.pTutorial = aEnabled;
    }

	//------------------------------------------------------------------------------------------------------------------
    // GET TUTORIAL!
	//------------------------------------------------------------------------------------------------------------------
    public bool mGetTutorial() {
        return (pData.pTutorial);
    }
	
	//------------------------------------------------------------------------------------------------------------------
	// PREFS LANGUAGE SET!
	//------------------------------------------------------------------------------------------------------------------
	public void mSetPrefsLanguage(int aIdx) {
		pData.pPrefs.pLanguage = aIdx;
		// Saved at once, unlike most setters here.
		mSaveData();
	}

	//------------------------------------------------------------------------------------------------------------------
	// PREFS LANGUAGE GET!
	//------------------------------------------------------------------------------------------------------------------
	public int mGetPrefsLanguage() {
		return (pData.pPrefs.pLanguage);
	}
	
	//------------------------------------------------------------------------------------------------------------------
	// PREFS NIGHTMODE SET!
	//------------------------------------------------------------------------------------------------------------------
	public void mSetNightMode(bool value) {
		pData.pPrefs.pNightMode = value;
		mSaveData();
	}

	//------------------------------------------------------------------------------------------------------------------
	// PREFS NIGHTMODE GET!
	//------------------------------------------------------------------------------------------------------------------
	public bool mGetNightMode() {
		return (pData.pPrefs.pNightMode);
	}
	
	//------------------------------------------------------------------------------------------------------------------
	// SCORE GET!
	//------------------------------------------------------------------------------------------------------------------
	public void mGetScore(ref int aPrevious, ref int aCurrent, ref int aBest, ref bool aNewBest) {
		// pNewBest is not part of the file, so after a restart it stays false until mSetScore
		// finds a new best.
		aPrevious = pData.pScore.pPrevious;
		aCurrent  = pData.pScore.pCurrent;
		aBest     = pData.pScore.pBest;
		aNewBest  = pData.pScore.pNewBest;
	}

	//------------------------------------------------------------------------------------------------------------------
	public int mGetScore() {
		return (pData.pScore.pCurrent);
	}
	
	//------------------------------------------------------------------------------------------------------------------
	public int mGetBestScore() {
		return (pData.pScore.pBest);
	}
	
	//------------------------------------------------------------------------------------------------------------------
	// SCORE SET!
	//------------------------------------------------------------------------------------------------------------------
	public void mSetScore(int aValue) {
		// pPrevious changes only on a new best, where it takes the old best. Example: with best
		// 120, mSetScore(150) gives best 150, previous 120 and pNewBest true; a later
		// mSetScore(90) sets current to 90, clears pNewBest and leaves best and previous alone.
		// Nothing is saved here.
		pData.pScore.pNewBest  = false;
		pData.pScore.pCurrent  = aValue;
		if (aValue > pData.pScore.pBest) {
			pData.pScore.pPrevious = pData.pScore.pBest;
			pData.pScore.pBest     = aValue;
			pData.pScore.pNewBest  = true;
		}
	}

	//------------------------------------------------------------------------------------------------------------------
	// LEVEL GET!
	//------------------------------------------------------------------------------------------------------------------
	public int mGetLevelJumps() {
		// Returns 2 per level for levels above 0, and 1 for level 0 or below; e.g. level 3 gives
		// 6.
		int aJumps = 1;
		if (pData.pLevel.pNumber > 0) {
			aJumps = 0;
			for (int i = 0; i < pData.pLevel.pNumber; i++) {
				aJumps += 2;
			}
		}
		return (aJumps);
	}
	
	//------------------------------------------------------------------------------------------------------------------
	// LEVEL SET!
	//------------------------------------------------------------------------------------------------------------------
	public void mSetLevelNumber(int aLevel) {
		pData.pLevel.pNumber = aLevel;
	}

	//------------------------------------------------------------------------------------------------------------------
	public int mGetLevelNumber() {
		return (pData.pLevel.pNumber);
	}

	//------------------------------------------------------------------------------------------------------------------
	// LEVEL INC!
	//------------------------------------------------------------------------------------------------------------------
	public void mIncLevelNumber(int aJumps) {
		// The level advances only when aJumps is 0 or less; any positive value leaves it
		// unchanged.
		if (aJumps <= 0) {
			pData.pLevel.pNumber++;
		}
	}
	
	//------------------------------------------------------------------------------------------------------------------
	// SHOP GET!
	//------------------------------------------------------------------------------------------------------------------
	public clProfileManagerDefs.stShop mGetShopData() {
		// The struct is returned as a copy, but pProduct is an array reference, so writing into
		// the returned pProduct changes the profile's own flags.
		return (pData.pShop);
	}

	// shop products available for purchase?
	public bool mGetProductsAvailableForPurchase(int metaCategory)
	{
		//only interested in abillity products
		if(metaCategory == 0 || metaCategory == 2 )
		{
			//use two totals to decide
			int cashAvailable = 0;
			// Categories 0 and 2 are checked against a balance, tokens for 0 and jump points for
			// 2, and the result is true as soon as one unowned product of that category costs no
			// more than it; e.g. 40 tokens and an unowned category-0 product costing 30 gives
			// true.
			if( metaCategory == 0 )
			{
				cashAvailable= mGetShopTokens();
			}
			if( metaCategory == 2 )
			{
				cashAvailable = mGetShopJumpPoints();
			}

			for(int i = 0; i < 106; ++i )
			{
				if( !pData.pShop.pProduct[i] &&
				    clSubShop.cProductMetaData[i].category == metaCategory && 
				    clSubShop.cProductMetaData[i].cost <= cashAvailable )
				{
					return true;
				}
			}

		}
		// and if building persistent sprite (e.g. lives)
		if( metaCategory == 1 || metaCategory == 3  )
		{
			// Categories 1 and 3 ignore cost and need only one unowned product; any other category
			// number returns false.
			for(int i = 0; i < 106; ++i )
			{
				if( clSubShop.cProductMetaData[i].category == metaCategory && !pData.pShop.pProduct[i] )
				{
					return true;
				}
			}
		}
		return false; // fallthrough
	}

	/// <summary>
	/// Collects qualifying product indices by the same rules as mGetProductsAvailableForPurchase,
	/// optionally without the budget check for categories 0 and 2, and returns one of them picked
	/// uniformly at random.
	/// </summary>
	public int mGetRandomProductForPurchase(int metaCategory, bool ignoreBudget)
	{
		//only interested in abillity products
		List<int> prodStore = new List<int>();

		if(metaCategory == 0 || metaCategory == 2 )
		{
			//use two totals to decide
			int cashAvailable = 0;
			if( metaCategory == 0 ) //tokens only
			{
				cashAvailable= mGetShopTokens();
			}
			if( metaCategory == 2 )  //jumppoints only
			{
				cashAvailable = mGetShopJumpPoints();
			}

			//gather all the eligible products, both unpurchased and an the right category, and fit into search budget
			for(int i = 0; i < 106; ++i )
			{
				if(!ignoreBudget)
				{
					if( !pData.pShop.pProduct[i] &&
						clSubShop.cProductMetaData[i].category == metaCategory && 
						clSubShop.cProductMetaData[i].cost <= cashAvailable )
					{
						prodStore.Add(i);
					}
				}
				else
				{
					if( !pData.pShop.pProduct[i] &&
					    clSubShop.cProductMetaData[i].category == metaCategory )
					{
						prodStore.Add(i);
					}
				}
			}
			
		}
		// and if building persistent sprite (e.g. lives)
		if( metaCategory == 1 || metaCategory == 3  )
		{
			for(int i = 0; i < 106; ++i )
			{
				if( clSubShop.cProductMetaData[i].category == metaCategory && !pData.pShop.pProduct[i] )
				{
					prodStore.Add(i);
				}
			}
		}

		// end of the day.
		if( prodStore.Count <= 0 )
		{
			// 0 is also returned for category numbers outside 0 to 3, since nothing is collected
			// for them.
			return 0; // no luck. Will show whatever
		}

		// Random.Range with int arguments excludes the upper bound, so the pick is always a valid
		// position in prodStore.
		int randomIdx = prodStore[ UnityEngine.Random.Range(0, prodStore.Count) ];
		prodStore = null;
		return randomIdx;
	}

	public int mGetCheapestProductForPurchase(int metaCategory, bool ignoreBudget)
	{
		// Categories 1 and 3 are rejected with a log message and 0; the search below covers only
		// categories 0 and 2.
		if( metaCategory == 1 ||  metaCategory == 3  )
		{
			Debug.Log ("ERROR: Getcheapest does not make sense for supplied category: " + metaCategory );
			return 0;
		}


		//only interested in abillity products
		List<int> prodStore = new List<int>();
		
		if(metaCategory == 0 || metaCategory == 2 )
		{
			//use two totals to decide
			int cashAvailable = 0;
			if( metaCategory == 0 ) //tokens only
			{
				cashAvailable= mGetShopTokens();
			}
			if( metaCategory == 2 )  //jumppoints only
			{
				cashAvailable = mGetShopJumpPoints();
			}
			
			//gather all the eligible products, both unpurchased and an the right category, and fit into search budget
			for(int i = 0; i < 106; ++i )
			{
				if(!ignoreBudget)
				{
					if( !pData.pShop.pProduct[i] &&
					   clSubShop.cProductMetaData[i].category == metaCategory && 
					   clSubShop.cProductMetaData[i].cost <= cashAvailable )
					{
						prodStore.Add(i);
					}
				}
				else
				{
					if( !pData.pShop.pProduct[i] &&
					   clSubShop.cProductMetaData[i].category == metaCategory )
					{
						prodStore.Add(i);
					}
				}
			}
			
		}


		// end of the day.
		if( prodStore.Count <= 0 )
		{
			return 0; // no luck. Will show whatever
		}

		//OK, there are soem items, find the cheapest
		int cheapestIdx = 0;
		// Linear scan for the lowest cost, where the strict comparison keeps the first of equal
		// costs; e.g. candidates costing 50, 30 and 30 give the product at the second position.
		int cheapestCost = clSubShop.cProductMetaData[ prodStore[cheapestIdx] ].cost;
		for(int i = 1; i < prodStore.Count; ++i)
		{
			int otherCost = clSubShop.cProductMetaData[ prodStore[i] ].cost;
			if( otherCost < cheapestCost )
			{
				cheapestCost = otherCost;
				cheapestIdx = i;
			}
		}
		int answer = prodStore[ cheapestIdx ];

		prodStore = null;
		return answer;
	}

	//------------------------------------------------------------------------------------------------------------------
	// SHOP SET!
	//------------------------------------------------------------------------------------------------------------------
	public void mSetShopData(clProfileManagerDefs.stShop aData) {
		// Copies the values and each product flag into the profile's own array, so later changes
		// to aData do not reach the profile; nothing is saved.
		pData.pShop.pTokens     = aData.pTokens;
		pData.pShop.pJumpPoints = aData.pJumpPoints;
	
		pData.pShop.pCoinsX2 = aData.pCoinsX2;
		
		pData.pShop.pIndex = aData.pIndex;
		for (int i = 0; i < 106; i++) {
			pData.pShop.pProduct[i] = aData.pProduct[i];
		}
	}

	//------------------------------------------------------------------------------------------------------------------
	// SUBSHOP BUYABLE SET
	public bool mGetShopPurchaseState(int aID) {
		// aID indexes pProduct directly and must lie between 0 and 105.
		return(pData.pShop.pProduct[aID]);
	}

	public void mSetShopPurchaseState(int aID, bool value)
	{
		pData.pShop.pProduct[aID]=value;
	}

	//SHOP INDEX GET
	public int mGetShopIndex() {
		return(pData.pShop.pIndex);
	}

	//SHOP INDEX SET!
	public void mSetShopIndex(int aValue) {
		pData.pShop.pIndex = aValue;
	}


	//SHOP TOKENS GET
	public int mGetShopTokens() {
		return (pData.pShop.pTokens);
	}
	
	//SHOP TOKEN SET!
	public void mAddShopTokens(int aValue) {
		// Adds without any bound; a negative aValue can take the balance below zero, which
		// mDecShopTokens does not allow.
		pData.pShop.pTokens += aValue;
	}

	public void mSetShopTokens(int aValue) {
		pData.pShop.pTokens = aValue;
	}

	public void mDecShopTokens(int aValue) {
		// Subtracts and clamps at 0, e.g. 20 tokens minus 35 leaves 0, not -15.
		pData.pShop.pTokens -= aValue;
		if (pData.pShop.pTokens < 0) {
			pData.pShop.pTokens = 0;
		}
	}






	//SHOP JUMPPOINTS GET
	public int mGetShopJumpPoints() {
		return (pData.pShop.pJumpPoints);
	}

	public void mDecShopJumpPoints(int aValue) {
		// Applies the same clamping as mDecShopTokens to jump points.
		pData.pShop.pJumpPoints -= aValue;
		if (pData.pShop.pJumpPoints < 0) {
			pData.pShop.pJumpPoints = 0;
		}
	}




	
	//SHOP JUMPPOINTS SET!
	public void mAddShopJumpPoints(int aValue) {
		// Unbounded addition; the new balance is not saved here.
		pData.pShop.pJumpPoints += aValue;
	}
	
	//------------------------------------------------------------------------------------------------------------------
	// RATE SET!
	//------------------------------------------------------------------------------------------------------------------
	public void mSetRate(int aAction) {
		// Action 1 stops further prompts and sets pReview, action 2 only stops prompts, and action
		// 0 changes nothing; every action, including unknown ones, saves the profile.
		switch (aAction) {
			case 0: break;
			case 1: {
				pData.pRate.pEnabled = false;
				pData.pRate.pReview  = true;
				break;
			}
			case 2: {
				pData.pRate.pEnabled = false;
				break;
			}
		}
		mSaveData();
	}
	
	//RATE GET!
	public bool mGetRate() {
		// conditions: rate prompt is enabled (is turned off by user input), rate is active for this session (rated or declined)
		if (pData.pRate.pEnabled && pData.pRate.pActive) {
			// Counts calls while prompting is enabled and still active this session, saving after
			// each increment. Example: the call that takes pCount to 10 returns true and clears
			// pActive, so later calls that session return false without counting. In a later
			// session counting resumes at 11, returns true again at 20, and switches prompting off
			// at 21.
			pData.pRate.pCount++;
			mSaveData();
			// note: we are showing the rate-app prompt the first time at exactly 10!
			// but after x times later ;-)
			if ((pData.pRate.pCount == cRATE_AT_RUN_A) || (pData.pRate.pCount == cRATE_AT_RUN_B)) {
				pData.pRate.pActive = false;
				return (true);
			} else if (pData.pRate.pCount > cRATE_AT_RUN_B) {
				// Saved again so the disabled state survives a restart.
				pData.pRate.pEnabled = false;
				mSaveData();
			}
		}
		return (false);
	}

	//RATE REVIEW GET
	public bool mGetRateReview() {
		return (pData.pRate.pReview);
	}
	
	//RATE ENABLED GET
	public bool mGetRateEnabled() {
		return (pData.pRate.pEnabled);
	}
	
	//------------------------------------------------------------------------------------------------------------------
	// STORE SET!
	//------------------------------------------------------------------------------------------------------------------
	public void mSetNoAds() {
		// Stays in memory only until mSaveData runs.
		pData.pStore.pNoAds = true;
	}
	
	//STORE GET!
	public bool mGetNoAds() {
		return (pData.pStore.pNoAds);
	}

	//------------------------------------------------------------------------------------------------------------------
	// STATS GET!
	//------------------------------------------------------------------------------------------------------------------
	public clProfileManagerDefs.stStats mGetStatsData() {
		// Returned as a copy; changes reach the profile only through mSetStatsData.
		return (pData.pStats);
	}

    public void mSetStatsData(clProfileManagerDefs.stStats aStats) {
        // Replaces all five statistics at once, without saving.
        pData.pStats = aStats;
    }

	public void mSetCoinsX2() {
		pData.pShop.pCoinsX2 = true;
	}

	public bool mGetCoinsX2() {
		return (pData.pShop.pCoinsX2);
	}

	public DateTime mGetVideoRewardTargetTime() {
		// These target times are stored and returned unchanged; nothing in this class compares
		// them with the current time.
		return pData.pDates.pVideoRewardTime;
	}

	public void mSetVideoRewardTargetTime(DateTime t) {
		pData.pDates.pVideoRewardTime = t;
	}

	public DateTime mGetMissionTargetTime() {
		return pData.pDates.pMissionTime;
	}

	public void mSetMissionTargetTime(DateTime t) {
		pData.pDates.pMissionTime = t;
	}

	public DateTime mGetGiftTargetTime() {
		return pData.pDates.pGiftTime;
	}

	public void mSetGiftTargetTime(DateTime t) {
		pData.pDates.pGiftTime = t;
	}

	/// <summary>
	/// Starts at -1 in the defaults until a day index is set.
	/// </summary>
	public int mGetDailyRewardCurrentDayIndex() {
		return pData.pDailyReward.pCurrentDayIndex;
	}

	public void mSetDailyRewardCurrentDayIndex(int idx) {
		pData.pDailyReward.pCurrentDayIndex = idx;
	}

	public bool mGetDailyRewardSlotCollected(int day) {
		// day indexes an array of cDR_SLOT_CNT entries, so valid values are 0 to 4.
		return pData.pDailyReward.pCollected[day];
	}

	public void mSetDailyRewardSlotCollected(int day, bool value) {
		pData.pDailyReward.pCollected[day] = value;
	}

	public DateTime mGetDailyRewardTargetTime(int day) {
		return pData.pDailyReward.pDailyRewardTargetTime[day];
	}

	public void mSetDailyRewardTargetTime(int day, DateTime t) {
		pData.pDailyReward.pDailyRewardTargetTime[day] = t;
	}

	//------------------------------------------------------------------------------------------------------------------
	// PROPERTIES! 
	//------------------------------------------------------------------------------------------------------------------
	private string						pFilePath;
	/// <summary>
	/// Created in Awake and never replaced, so loads and setters always work on the same object.
	/// </summary>
	private clProfileManagerDefs.clData pData;
	/// <summary>
	/// Set by mInitiate; shows whether a profile file existed at startup.
	/// </summary>
	[HideInInspector] public bool pDataExists;
}
