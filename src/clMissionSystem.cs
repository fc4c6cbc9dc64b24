using System;
using System.IO;
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class clMissionSystem : MonoBehaviour 
{
	public GameObject feedbackPrefab;

	//Mission display local data structure
	protected clIngameAchievementDisplayData inGameAchievementDisplayData;

	//mission states
	public const int cMISSION_STATE_UNLOCKED = 0;
	public const int cMISSION_STATE_LOCKED = 1;
	public const int cMISSION_STATE_COMPLETED = 2;		

	//singleton instance
	private static clMissionSystem instance;

	//data slot for missions
	public static clMissionDefs.stMissionData missionSlot;

	//main disable flag
	public static bool disableSystem;

	//flag used to suppress mission Notifications notifications
	public static bool ignoreMissionNotifications;

	//imediate evaluation flag
	public static bool imediateEvaluationRequestFlag;

	//multiple mission completion status variables
	public static int missionCompletedOnexecutionFrameCount;
	public static bool missionCompletedProcessFlag;

	//mission profile save data (this is the proper mission data, not useful for the entire mission system class, just for saving)
	private static clMissionDefs.stMissionProfileData pProfilesMissionData;

	//path for data file
	private string pFilePath;

	//data file name
	private const string cDATA_FILENAME = "ms.dat";

	public static bool bypassOperationsOnAwake = true;

#region PUBLIC METHODS
	public void ClearVisuals ()
	{
		//reset local data structure
		inGameAchievementDisplayData.resetInGameMissionAchievementDisplay ();
	}
#endregion

#region PRIVATE METHODS
	// Use this for initialization
	void Awake () 
	{
		//store class as a singleton
		instance = this;
		disableSystem = false;
		ignoreMissionNotifications = false;
		imediateEvaluationRequestFlag = false;

		missionCompletedOnexecutionFrameCount = 0;
		missionCompletedProcessFlag = false;

		//instance the local data structure
		inGameAchievementDisplayData = new clIngameAchievementDisplayData (this);

		//set mission profile data (this is the proper mission profile for saving, not for the entire mission system class)
		ResetProfileData ();

		//recover path to data file
		pFilePath  = clAuxFunctions.mGetApplicationSavePath () + cDATA_FILENAME;

		//check if data file already exists both for mission and profile
		bool fileExists = File.Exists(pFilePath);

		if (fileExists)
		{
			//load save data first
			mLoadData ();
		}
		else
		{
			//save data (corresponding to mission initialization)
			mSaveData ();
		}
		
		if (disableSystem)
		{
			return;
		}
		
		//reset mission slot for mission profile loading
		ResetMissionSlotForProfileLoading ();
		
		//reload current mission data
		ReloadMissionSlot ();

    	if (!feedbackPrefab)
    	{
        	Debug.Log("ERROR: No feedback prefab found! Attach the prefab for in game mission display.");
    	}

		//reset mission notification ignore flag
		ignoreMissionNotifications = false;

		//reset awake bypass flag
		bypassOperationsOnAwake = false;
	}

	public static void SetMissionSystemActive (bool state)
	{
		disableSystem = !state;
	}

	public static clMissionSystem GetInstance ()
	{
		return instance;
	}

	public int GetMissionSystemSlotState ()
	{
		if (pProfilesMissionData.pCompleted == 1)
		{
			return cMISSION_STATE_COMPLETED;
		}
		else
		{
			if (pProfilesMissionData.pIsLocked)
			{
				return cMISSION_STATE_LOCKED;
			}
			else
			{
				return cMISSION_STATE_UNLOCKED;
			}
		}
	}

	public static int GetCurrentMissionProfileExecutedAmount ()
	{
		return pProfilesMissionData.pExecutedAmount;
	}

	public static DateTime GetCurrentMissionUnlockTime ()
	{
		return pProfilesMissionData.pMissionUnlockTargetTime;
	}

	public void MoveToNextMission (bool inLockedState)
	{
		pProfilesMissionData.pCurrentMissionIndex++;

		if (pProfilesMissionData.pCurrentMissionIndex >= clMissionDefs.MISSION_COUNT)
		{
			pProfilesMissionData.pCurrentMissionIndex = 0;
		}

		pProfilesMissionData.pExecutedAmount = 0;
		pProfilesMissionData.pCompleted = 0;
		pProfilesMissionData.pIsLocked = inLockedState;
		pProfilesMissionData.pMissionUnlockTargetTime = DateTime.Now.AddMinutes (clMissionDefs.cMISSION_LOCK_TIME_DEFAULT_MINUTES);

		instance.mSaveData ();
	}

	public static void UnlockCurrentMission ()
	{
		if (!pProfilesMissionData.pIsLocked)
		{
			Debug.Log ("Trying to unlock already unlocked mission : " + pProfilesMissionData.pCurrentMissionIndex);
		}

		pProfilesMissionData.pIsLocked = false;
		
		instance.mSaveData ();
		
		ReloadMissionSlot ();
	}

	// Update is called once per frame
	void Update () 
	{
		if (disableSystem)
		{
			return;
		}
		
		inGameAchievementDisplayData.processInGameMissionAchievementDisplay ();
		
		//imediate evaluation request -> occurs when other systems are affected after a mission state change
		if (imediateEvaluationRequestFlag)
		{
			imediateEvaluationRequestFlag = false;
			EvaluateMissionSlotsCompletion ();
		}
		
		//mission completed display process
		if (missionCompletedProcessFlag)
		{
			missionCompletedProcessFlag = false;
			int displayCount = missionCompletedOnexecutionFrameCount;
			missionCompletedOnexecutionFrameCount = 0;	//reset frame count					
		}
	}
	
	public static void ResetMissionSlotsForNewRun ()
	{
		if (disableSystem)
		{
			return;
		}

		if (missionSlot.slotActive == 0)
		{
			return;
		}
		
		if (missionSlot.missionDone == 1)
		{
			return;
		}

		if (missionSlot.missionID == -1)
		{
			return;
		}

		//if it's a counter mission then reset execution count. If a over time mission then let continnue
		if (! clMissionDefs.missionDefinitions[missionSlot.missionID].overTime)
		{
			missionSlot.executedAmount = 0;
			missionSlot.bufferValue = 0;
		}
	}

	public static void EvaluateMissionSlotsCompletion ()
	{
		if (disableSystem)
		{
			return;
		}

		if (missionSlot.slotActive == 0)
		{
			return;
		}

		if (pProfilesMissionData.pIsLocked)
		{
			//ignore any completion state if current mission is locked
			return;
		}

		//save progress data to mission profile info
		pProfilesMissionData.pExecutedAmount = missionSlot.executedAmount;
		pProfilesMissionData.pCompleted = missionSlot.missionDone;

		//save mission profile save data
		clMissionSystem missionSystem = GetInstance();
		if (missionSystem != null)
		{
			missionSystem.mSaveData ();
		}
	}

	public static void ReloadMissionSlot ()
	{
		if (disableSystem)
		{
			return;
		}

		//set mission data
		missionSlot.missionID = pProfilesMissionData.pCurrentMissionIndex;

		if (pProfilesMissionData.pCompleted == 1)
		{
			missionSlot.slotActive = 0;
			return;
		}
		else
		{
			if (pProfilesMissionData.pIsLocked)
			{
				//mission is locked so check unlock duration first to eventually unlock the mission here during the restarted execution
				double remainingSeconds = (pProfilesMissionData.pMissionUnlockTargetTime.Subtract (DateTime.Now)).TotalSeconds;
				
				if (remainingSeconds <= 0)
				{
					//unlock current mission
					UnlockCurrentMission ();
				}
				else
				{
					//slot not active
					missionSlot.slotActive = 0;
					return;
				}
			}
		}

		//mission is already unlocked so active mission slot flag
		missionSlot.missionID = pProfilesMissionData.pCurrentMissionIndex;
		missionSlot.slotActive = 1;
		missionSlot.missionDone = 0;

		//check if ovet time and recover progress from serialized data
		if (clMissionDefs.missionDefinitions[missionSlot.missionID].overTime)
		{
			missionSlot.executedAmount = pProfilesMissionData.pExecutedAmount;
		}
		else
		{
			//reset for normal missions at each play
			missionSlot.executedAmount = 0;
		}
	}
	
	public static int NotifyMissionEvent (int eventName, int paramCount, object paramData)
	{
		if (disableSystem)
		{
			return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
		}

		if (ignoreMissionNotifications)
		{
			return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
		}

		if (missionSlot.slotActive == 0)
		{
			return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
		}
		
		if (missionSlot.missionDone == 1)
		{
			return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
		}

		if (pProfilesMissionData.pIsLocked)
		{
			return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
		}

		//recover mission id from data structure
		int missionID = missionSlot.missionID;
		int missionReplyStatus = clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
		
		//evaluate the mission first (sending back to specialized mission class the received parameters as related to the mission)		
		if (clMissionDefs.missionDefinitions[missionID].evaluateConditionsCallBack != null)
		{
			missionReplyStatus = clMissionDefs.missionDefinitions[missionID].evaluateConditionsCallBack ( eventName, paramCount, paramData); 
		}
		
		//check mission evaluation result status
		switch (missionReplyStatus)
		{
			case clMissionDefs.MISSION_RESULT_NOT_RELEVANT:
				break;
			case clMissionDefs.MISSION_RESULT_NOT_COMPLETED:
				//mission requested imediate evaluation??
				if(clMissionDefs.missionDefinitions[missionID].requireImediateEvaluation)
				{
					imediateEvaluationRequestFlag = true;
				}
			break;
			case clMissionDefs.MISSION_RESULT_COMPLETED:
				//set mission data
				missionSlot.missionDone = 1;
			    clMissionSystem inst = clMissionSystem.GetInstance ();
			    if (inst != null) {
			        inst.inGameAchievementDisplayData.RegisterMissionSlotCompleted (0);
			    }
			    else {
			        Debug.Log ("ERROR: Mission system manager instance is null!");
			    }
			    
				//mission requested imediate evaluation??
				if (clMissionDefs.missionDefinitions[missionID].requireImediateEvaluation)
				{
					imediateEvaluationRequestFlag = true;
				}
				
				//count the ammount of missions that have successfuly completed (if multiple ones it returns the count)
				missionCompletedOnexecutionFrameCount++;
					
				//flag that there is missions completed to more the display system to run on the next update
				missionCompletedProcessFlag = true;
			break;		
		}
		
		return missionReplyStatus;
	}

	public static void ResetMissionSlotForProfileLoading ()
	{
		if (disableSystem)
		{
			return;
		}

		missionSlot.slotActive = 0;
		missionSlot.missionID = -1;
		missionSlot.missionDone = 0;
		missionSlot.executedAmount = 0;
		missionSlot.bufferValue = 0;
	}

	public static void ResetProfileData ()
	{
		pProfilesMissionData.pVersion = 1;
		pProfilesMissionData.pCurrentMissionIndex = 0;
		pProfilesMissionData.pExecutedAmount = 0;
		pProfilesMissionData.pCompleted = 0;
		pProfilesMissionData.pIsLocked = false;
		pProfilesMissionData.pMissionUnlockTargetTime = DateTime.Now;
	}

	public void mLoadData ()
	{
		//create a file stream as a binary format
		FileStream stream = null;
		try
		{
		stream = new FileStream(pFilePath, System.IO.FileMode.Open);
		BinaryReader reader = new BinaryReader (stream);
		//if successfuly created
		if (reader != null)
		{
			//decode and feed data into the profile mission data structure
			pProfilesMissionData.pVersion = reader.ReadInt32  ();

			pProfilesMissionData.pCurrentMissionIndex = reader.ReadInt32 ();
			pProfilesMissionData.pExecutedAmount = reader.ReadInt32 ();
			pProfilesMissionData.pCompleted = reader.ReadInt32 ();
			pProfilesMissionData.pIsLocked = reader.ReadBoolean ();

			pProfilesMissionData.pMissionUnlockTargetTime = new DateTime (reader.ReadInt64 ());
		}
		
		//close both file and reader stream
		reader.Close ();
		stream.Close();
		}
		
		catch (System.Exception ex)
		{
			Debug.Log ("clMissionSystem::mLoadData -> Exception: " + ex.ToString ()) ;
		}
		finally
		{
			if (stream != null) stream.Close();
		}
	}

	public void mSaveData ()
	{

		//create a file stream as a binary format
		FileStream stream = null;
		try
		{
		stream = new FileStream(pFilePath, System.IO.FileMode.Create);
		BinaryWriter writer = new BinaryWriter (stream);
		//if successfuly created
		if (writer != null)
		{
			writer.Write(pProfilesMissionData.pVersion);

			writer.Write(pProfilesMissionData.pCurrentMissionIndex);
			writer.Write(pProfilesMissionData.pExecutedAmount);
			writer.Write(pProfilesMissionData.pCompleted);
			writer.Write(pProfilesMissionData.pIsLocked);

			writer.Write(pProfilesMissionData.pMissionUnlockTargetTime.Ticks);
		}

		//close both file and writer stream
		writer.Close ();
		stream.Close();
		}
		catch (System.Exception ex)
		{
			Debug.Log ("clMissionSystem::mSaveData -> Exception: " + ex.ToString ()) ;
		}
		finally
		{
			if (stream != null) stream.Close();
		}
	}
#endregion
	
	public class clIngameAchievementDisplayData
	{
		//instance variables
		public clMissionSystem manager;

	    //state machine variables
	    public Queue<int> slotQueue;
	    public int currentSlotID;
	    public int currentState;

	    public clMissionFeedback feedbackScript;

	    //state constants
	    public const int STATE_IDLE = 0;
	    public const int STATE_DISPLAY_WAIT = 1;

	    public clIngameAchievementDisplayData (clMissionSystem manager_)
	    {
	        manager = manager_;
	        slotQueue = new Queue<int> ();
	        resetInGameMissionAchievementDisplay ();
	    }

	    public void RegisterMissionSlotCompleted(int slotID_)
	    {
	        slotQueue.Enqueue (slotID_);
	    }

	    public void resetInGameMissionAchievementDisplay ()
	    {
	        currentSlotID = -1;

	        while (slotQueue.Count != 0)
	        {
	            slotQueue.Dequeue ();
	        }

	        currentState = STATE_IDLE;

	        if (feedbackScript != null)
	        {
	            GameObject.DestroyObject (feedbackScript.gameObject);
	            feedbackScript = null;
	        }
	    }

	    public void processInGameMissionAchievementDisplay ()
	    {
	        switch (currentState)
	        {
	            //idle state waits for a 'display request' message
	            case STATE_IDLE: 
	                if (slotQueue.Count != 0)
	                {
	                    currentSlotID = slotQueue.Dequeue ();
	                    int slotMissionID = clMissionSystem.missionSlot.missionID; 
	                    
	                    //instance object
						GameObject feedbackObject = GameObject.Instantiate(manager.feedbackPrefab);

	                    if (feedbackObject != null)
	                    {
	                        feedbackScript = feedbackObject.GetComponent<clMissionFeedback>();
	                        if (feedbackScript == null)
	                        {
	                            Debug.Log("ERROR: Unable to retrieve feedback script from feedback prefab!");
	                            break;
	                        }
	                        feedbackScript.SetText (clMissionLocStrings.cMSTR_MISSION_COMPLETED[clGameData.pLocalization.pLanguageIdx]);  

	                        clGameRefs.pSoundManager.mPlaySound (clGameDefs.cSOUND_MISSION_COMPLETED);
	                    }
	                    else
	                    {
	                        Debug.Log("ERROR: Unable to instantiate mission feedback object");
	                    }                                   
	                    currentState = STATE_DISPLAY_WAIT;
	                }
	                break;
	            //state occurs after notification request is sent from a external called in the mission displayed and here it's just idling until the feedback is ready
	            case STATE_DISPLAY_WAIT: 
	                //if feedback is ready go idle to wait for next display request
	                if (feedbackScript == null)
	                {
	                    currentState = STATE_IDLE;
	                }
	                break;
	        }
	    }
	}
}
