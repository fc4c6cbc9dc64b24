/*
 * Static mission-progress callbacks with one shared signature, each judging an incoming game event
 * against the mission held in clMissionSystem.missionSlot. Each one looks up that mission's
 * definition in clMissionDefs.missionDefinitions by missionSlot.missionID and returns NOT_RELEVANT
 * when the event id differs from the definition's missionEvent. Otherwise it applies its own
 * filter and adds to missionSlot.executedAmount. The returned code says whether the event was
 * ignored, was counted but is still short of targetAmount, or completed the mission. Progress
 * lives on the shared slot, so it builds up across calls.
 */
using UnityEngine;

public class clMissionCallbacks : MonoBehaviour 
{
	public clMissionCallbacks()
	{
	}
	
	/// <summary>
	/// Adds paramCount rather than one, so a single event can report several actions. Example:
	/// targetAmount 10, executedAmount 8 and an event with paramCount 3 give 11, and because the
	/// test is &gt;= the overshoot still returns COMPLETED.
	/// </summary>
	public static int MCB_Execute_X_Times(int eventName, int paramCount, System.Object paramData)
	{
		int missionIndex = clMissionSystem.missionSlot.missionID;
		
		if (eventName == clMissionDefs.missionDefinitions[missionIndex].missionEvent)
		{
			clMissionSystem.missionSlot.executedAmount += paramCount;
		
			if (clMissionSystem.missionSlot.executedAmount >= clMissionDefs.missionDefinitions[missionIndex].targetAmount)
			{
				return clMissionDefs.MISSION_RESULT_COMPLETED;
			}
			
			return clMissionDefs.MISSION_RESULT_NOT_COMPLETED;
		}	

		return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
	}
	
	/// <summary>
	/// Counts one per matching event, and only when paramCount equals the definition's
	/// targetSubType. A matching event of any other subtype returns NOT_RELEVANT and leaves the
	/// count untouched.
	/// </summary>
	public static int MCB_Execute_X_Times_Subtype(int eventName, int paramCount, System.Object paramData)
	{
		int missionIndex = clMissionSystem.missionSlot.missionID;
		
		if (eventName == clMissionDefs.missionDefinitions[missionIndex].missionEvent)
		{
			if (paramCount == clMissionDefs.missionDefinitions[missionIndex].targetSubType)
			{
				clMissionSystem.missionSlot.executedAmount ++;
			
				if (clMissionSystem.missionSlot.executedAmount >= clMissionDefs.missionDefinitions[missionIndex].targetAmount)
				{
					return clMissionDefs.MISSION_RESULT_COMPLETED;
				}
				
				return clMissionDefs.MISSION_RESULT_NOT_COMPLETED;
			}
			return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
		}	

		return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
	}
	
	/// <summary>
	/// The inverse of the subtype filter: it counts one for every matching event whose paramCount
	/// differs from targetSubType, and returns NOT_RELEVANT only for that exact subtype.
	/// </summary>
	public static int MCB_Execute_X_Times_NotSubtype(int eventName, int paramCount, System.Object paramData)
	{
		int missionIndex = clMissionSystem.missionSlot.missionID;
		
		if (eventName == clMissionDefs.missionDefinitions[missionIndex].missionEvent)
		{
			if (paramCount != clMissionDefs.missionDefinitions[missionIndex].targetSubType)
			{
				clMissionSystem.missionSlot.executedAmount ++;
			
				if (clMissionSystem.missionSlot.executedAmount >= clMissionDefs.missionDefinitions[missionIndex].targetAmount)
				{
					return clMissionDefs.MISSION_RESULT_COMPLETED;
				}
				
				return clMissionDefs.MISSION_RESULT_NOT_COMPLETED;
			}
			return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
		}	

		return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
	}
	
	/// <summary>
	/// paramCount is compared with the definition's specialGameItemRequest, and only an exact match
	/// counts one pickup.
	/// </summary>
	public static int MCB_Get_X_Collectables(int eventName, int paramCount, System.Object paramData)
	{
		int missionIndex = clMissionSystem.missionSlot.missionID;
		
		if (eventName == clMissionDefs.missionDefinitions[missionIndex].missionEvent)
		{
			if (paramCount == clMissionDefs.missionDefinitions[missionIndex].specialGameItemRequest)
			{
				clMissionSystem.missionSlot.executedAmount ++;
			
				if (clMissionSystem.missionSlot.executedAmount >= clMissionDefs.missionDefinitions[missionIndex].targetAmount)
				{
					return clMissionDefs.MISSION_RESULT_COMPLETED;
				}
				
				return clMissionDefs.MISSION_RESULT_NOT_COMPLETED;
			}
			return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
		}	

		return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
	}

	/// <summary>
	/// Here paramCount is not the filter. The profile's current shop index is compared with
	/// targetSubType, so progress counts only while that one is selected, and the profile manager
	/// is queried only after the event id matches.
	/// </summary>
	public static int MCB_Execute_X_Times_With_Character(int eventName, int paramCount, System.Object paramData)
	{
		int missionIndex = clMissionSystem.missionSlot.missionID;
		
		if (eventName == clMissionDefs.missionDefinitions[missionIndex].missionEvent)
		{
			int curShopIndex = clGameRefs.pProfileManager.mGetShopIndex();
			
			if (curShopIndex == clMissionDefs.missionDefinitions[missionIndex].targetSubType)
			{
				clMissionSystem.missionSlot.executedAmount ++;
			
				if (clMissionSystem.missionSlot.executedAmount >= clMissionDefs.missionDefinitions[missionIndex].targetAmount)
				{
					return clMissionDefs.MISSION_RESULT_COMPLETED;
				}
				
				return clMissionDefs.MISSION_RESULT_NOT_COMPLETED;
			}
			return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
		}	

		return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
	}	
	
	/// <summary>
	/// Counts one when paramCount reaches minimumRange, bound included. A matching event whose
	/// value falls short still returns NOT_COMPLETED, or COMPLETED if the stored count already
	/// meets targetAmount. Example: minimumRange 500 and targetAmount 1, then scores 400 and 650
	/// give NOT_COMPLETED and then COMPLETED.
	/// </summary>
	public static int MCB_Execute_X_Times_ValueOverMinimum(int eventName, int paramCount, System.Object paramData)
	{
		int missionIndex = clMissionSystem.missionSlot.missionID;
		
		if (eventName == clMissionDefs.missionDefinitions[missionIndex].missionEvent)
		{
			// get parameter score value, check if it is over the limit
			if (paramCount >= clMissionDefs.missionDefinitions[missionIndex].minimumRange)
			{
				clMissionSystem.missionSlot.executedAmount ++;
			}
			
			if (clMissionSystem.missionSlot.executedAmount >= clMissionDefs.missionDefinitions[missionIndex].targetAmount)
			{
				return clMissionDefs.MISSION_RESULT_COMPLETED;
			}
			
			return clMissionDefs.MISSION_RESULT_NOT_COMPLETED;
		}	

		return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
	}	

	/// <summary>
	/// Both bounds are inclusive: with minimumRange 3 and maximumRange 5, values 3, 4 and 5 count
	/// while 2 and 6 do not, yet any matching event still returns NOT_COMPLETED or COMPLETED.
	/// </summary>
	public static int MCB_Execute_X_Times_Value_Between_Min_Max(int eventName, int paramCount, object paramData)
	{
		int missionIndex = clMissionSystem.missionSlot.missionID;
		
		if (eventName == clMissionDefs.missionDefinitions[missionIndex].missionEvent)
		{
			// get parameter score value, check if it is within the range
			if (paramCount >= clMissionDefs.missionDefinitions[missionIndex].minimumRange && paramCount <= clMissionDefs.missionDefinitions[missionIndex].maximumRange)
			{
				clMissionSystem.missionSlot.executedAmount ++;
			}
			
			if (clMissionSystem.missionSlot.executedAmount >= clMissionDefs.missionDefinitions[missionIndex].targetAmount)
			{
				return clMissionDefs.MISSION_RESULT_COMPLETED;
			}
			
			return clMissionDefs.MISSION_RESULT_NOT_COMPLETED;
		}	

		return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
	}

	/// <summary>
	/// Night mode is tested before the event id, so outside night mode every event returns
	/// NOT_RELEVANT and nothing is added. In night mode this works like MCB_Execute_X_Times and
	/// adds paramCount.
	/// </summary>
	public static int MCB_Execute_X_Times_Night_Mode(int eventName, int paramCount, System.Object paramData)
	{
		int missionIndex = clMissionSystem.missionSlot.missionID;
		
		if (!clGameRefs.pProfileManager.mGetNightMode())
		{
			return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
		}
		
		if (eventName == clMissionDefs.missionDefinitions[missionIndex].missionEvent)
		{
			clMissionSystem.missionSlot.executedAmount += paramCount;
		
			if (clMissionSystem.missionSlot.executedAmount >= clMissionDefs.missionDefinitions[missionIndex].targetAmount)
			{
				return clMissionDefs.MISSION_RESULT_COMPLETED;
			}
			
			return clMissionDefs.MISSION_RESULT_NOT_COMPLETED;
		}	

		return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
	}
	
	/// <summary>
	/// Combines the night-mode gate with the exact-subtype filter, counting one per matching event
	/// whose paramCount equals targetSubType.
	/// </summary>
	public static int MCB_Execute_X_Times_Subtype_Night_Mode(int eventName, int paramCount, System.Object paramData)
	{
		int missionIndex = clMissionSystem.missionSlot.missionID;
		
		if (!clGameRefs.pProfileManager.mGetNightMode())
		{
			return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
		}		
		
		if (eventName == clMissionDefs.missionDefinitions[missionIndex].missionEvent)
		{
			if (paramCount == clMissionDefs.missionDefinitions[missionIndex].targetSubType)
			{
				clMissionSystem.missionSlot.executedAmount ++;
			
				if (clMissionSystem.missionSlot.executedAmount >= clMissionDefs.missionDefinitions[missionIndex].targetAmount)
				{
					return clMissionDefs.MISSION_RESULT_COMPLETED;
				}
				
				return clMissionDefs.MISSION_RESULT_NOT_COMPLETED;
			}
			return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
		}	

		return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
	}
}
