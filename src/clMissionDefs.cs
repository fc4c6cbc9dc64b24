using System;
using UnityEngine;

public class clMissionDefs {
   // [ BEGIN ] Very important stuff here -------------------
    public const int cMISSION_LOCK_TIME_DEFAULT_MINUTES = 5; // time until the mission unlocks after it completes/changes.
    // mission rewards
    public const int MISSION_REWARD_TYPE_COINS = 0;
    public const int MISSION_REWARD_TYPE_NOTIFICATION_CENTER_MSG = 1;    
    // event defines
    public const int MISSION_EVENT_GOT_CURRENCY = 0;
    public const int MISSION_EVENT_GOT_SPEED_BURST = 1;
    public const int MISSION_EVENT_SCORE = 2;
    public const int MISSION_EVENT_BEAT_BEST_SCORE = 3;
    public const int MISSION_EVENT_PLAY_SPECIAL_BALL = 4;
    public const int MISSION_EVENT_PLAY_WITH_CHAR = 5;
    public const int MISSION_EVENT_SHARE_SCORE = 6;
    public const int MISSION_EVENT_COLLECT_A_GIFT = 7;
    public const int MISSION_EVENT_SHARE_CHAR = 8;
    public const int MISSION_EVENT_PLAY_GAME = 9;
    public const int MISSION_EVENT_CHAR_UNLOCK = 10;
    public const int MISSION_EVENT_HEADSTART = 11;
    public const int MISSION_EVENT_BREAK_OBSTACLE = 12;
    public const int MISSION_EVENT_SCORE_NIGHTMODE = 13;
    public const int MISSION_EVENT_REVIVE = 14;
    public const int MISSION_EVENT_JUMP = 15;
    public const int MISSION_EVENT_PLAY_SPINNER = 16;
    public const int KNOWN_MISSION_EVENT_TYPES_COUNT = 17;
    // end of event defines
    // mission evaluation results
    public const int MISSION_RESULT_NOT_RELEVANT = -1;
    public const int MISSION_RESULT_NOT_COMPLETED = 0;
    public const int MISSION_RESULT_COMPLETED = 1;
    // [ END ] ---------------------

    // the suffix the mission display must name when displaying remaining (pluralized def when > 1)
    public const string STR_REMAINING_SUFFIX = " remaining";
    public const string STR_LEFT_SUFFIX = " left";

    // rewards
    public const int REWARD_LV_1 = 50;

    // delegates to evaluate conditions
    // returns MISSION_RESULT_NOT_COMPLETED if mission pending
    // returns MISSION_RESULT_COMPLETED if mission completed    
    public delegate int EvalFunction(int eventName, int paramCount, object paramData);

	// structs
	// [ BEGIN ] MISSION DEFINITIONS (NOT TO BE OVERWRITTEN BY ACHIEVEMENT) ---------------------------
    // mission data struct 
    [System.Serializable]
    public struct stMissionDefinition {
        public string[] missionDesc;
        public int missionEvent;

        public bool overTime; // "over time" missions will continue to count from where they were left if the player leaves/changes them (like score missions)
        public bool displayRemaining; // counts down X remaining or counts up X achieved/collected etc

        public string remainingSuffix; // if display remaining is true, the suffix for remaining missions in terms of pluralization.

        public int targetAmount;
        public int targetSubType;
        public int minimumRange;
        public int maximumRange;

        public int rewardType; // currency, consumable, achievement
        public int rewardAmount; // amount of currency or consumable to reward player with

        public int specialGameItemRequest; // X special ball, Y chars etc

        public EvalFunction evaluateConditionsCallBack;

        public bool requireImediateEvaluation;

        public string notificationCenterMessage; // the message to post to the notification center             

        public stMissionDefinition( string[] missionDesc,
                                    int missionEvent,

                                    bool overTime,
                                    bool displayRemaining,
                                    string remainingSuffix,

                                    int targetAmount,
                                    int targetSubType,
                                    int minimumRange,
                                    int maximumRange,

                                    int rewardType,
                                    int rewardAmount,

                                    int specialGameItemRequest,

                                    EvalFunction evaluateConditionsCallBack,

                                    bool requireImediateEvaluation,
                                    string notificationCenterMessage
                                    ) {
            this.missionDesc = missionDesc;
            this.missionEvent = missionEvent;
            this.overTime = overTime;
            this.displayRemaining = displayRemaining;
            this.remainingSuffix = remainingSuffix;
            this.targetAmount = targetAmount;
            this.targetSubType = targetSubType;
            this.minimumRange = minimumRange;
            this.maximumRange = maximumRange;
            this.rewardType = rewardType;
            this.rewardAmount = rewardAmount;
            this.specialGameItemRequest = specialGameItemRequest;
            this.evaluateConditionsCallBack = evaluateConditionsCallBack;
            this.requireImediateEvaluation = requireImediateEvaluation;
            this.notificationCenterMessage = notificationCenterMessage;
        }
    }

    // [ END ] MISSION DEFINITIONS (NOT TO BE OVERWRITTEN BY ACHIEVEMENT) ---------------------------

    // [ BEGIN ] MISSION DATA ---------------------------
    // mission data struct 
    [System.Serializable]
    public struct stMissionData {
        public int slotActive;  // this is the mission active in the slot
        public int missionID;   // this is the mission ID being tracked
        public int missionDone; // indicates if mission was done or not
        public int executedAmount;
        public int bufferValue; // a stub buffer value for certain missions which require some control (in score missions, this is the evaluation value during the run)
    }

    public struct stMissionProfileData {
        public int     pVersion;
        public int     pCurrentMissionIndex;
        public int     pCompleted;
        public int     pExecutedAmount;
        public bool    pIsLocked;
        public DateTime pMissionUnlockTargetTime;
    }
	// [END] MISSION DATA ---------------------------

	// [BEGIN] MISSION DEFINITION ITSELF ---------------------------

	// defines the mission! each xml mission data set corresponds to a stMissionDefinition
	// (see def struct above!)
	
    public static stMissionDefinition[] missionDefinitions = new stMissionDefinition[]{
		// --------------------------------------------------- MISSION 1
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_COLLECT_20_CURRENCY, // KEY
            MISSION_EVENT_GOT_CURRENCY, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            20, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 2
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_PLAY_5_TIMES, // KEY
            MISSION_EVENT_PLAY_GAME, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            5, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 3
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_UNLOCK_1_CHAR, // KEY
            MISSION_EVENT_CHAR_UNLOCK, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            true, // REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 4
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_JUMP_15_TIMES_ONE_RUN, // KEY
            MISSION_EVENT_JUMP, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            15, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 5
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_COLLECT_3_GIFTS, // KEY
            MISSION_EVENT_COLLECT_A_GIFT, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            3, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            true, // REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 6
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_COLLECT_1_SPEED_BURST, // KEY
            MISSION_EVENT_GOT_SPEED_BURST, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 7
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_SHARE_SCORE, // KEY
            MISSION_EVENT_SHARE_SCORE, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            true, // REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 8
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_SCORE_OVER_30_POINTS, // KEY
            MISSION_EVENT_SCORE, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            31, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times_ValueOverMinimum, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 9
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_REVIVE_1_TIME, // KEY
            MISSION_EVENT_REVIVE, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 10
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_PLAY_ONE_SPINNER_ROUND, // KEY
            MISSION_EVENT_PLAY_SPINNER, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            true, // REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 11
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_SCORE_BEAT_BEST, // KEY
            MISSION_EVENT_BEAT_BEST_SCORE, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 12
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_SHARE_CHARACTER, // KEY
            MISSION_EVENT_SHARE_CHAR, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            true, // REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 13
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_BREAK_15_OBSTACLES, // KEY
            MISSION_EVENT_BREAK_OBSTACLE, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            15, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 14
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_HEADSTART, // KEY
            MISSION_EVENT_HEADSTART, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 15
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_COLLECT_8_GEMS_1_RUN, // KEY
            MISSION_EVENT_GOT_CURRENCY, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            8, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 16
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_SCORE_BETWEEN_30_40, // KEY
            MISSION_EVENT_SCORE, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            30, // MINIMUM TARGET RANGE
            40, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times_Value_Between_Min_Max, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 17
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_PLAY_10_TIMES, // KEY
            MISSION_EVENT_PLAY_GAME, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            10, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 18
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_SCORE_25_POINTS_NIGHT_MODE, // KEY
            MISSION_EVENT_SCORE, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            25, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times_Subtype_Night_Mode, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 19
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_PLAY_WITH_8_BALL, // KEY
            MISSION_EVENT_PLAY_WITH_CHAR, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            29, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times_With_Character, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 20
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_PLAY_SPECIAL_BALL_4_TIMES, // KEY
            MISSION_EVENT_PLAY_SPECIAL_BALL, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            4, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 21
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_SCORE_BEAT_BEST, // KEY
            MISSION_EVENT_BEAT_BEST_SCORE, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 22
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_COLLECT_4_GIFTS, // KEY
            MISSION_EVENT_COLLECT_A_GIFT, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            4, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            true, // REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 23
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_BREAK_5_OBSTACLES_NIGHT_MODE, // KEY
            MISSION_EVENT_BREAK_OBSTACLE, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            5, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times_Night_Mode, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 24
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_REVIVE_2_TIMES, // KEY
            MISSION_EVENT_REVIVE, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            2, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 25
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_SCORE_OVER_50_POINTS, // KEY
            MISSION_EVENT_SCORE, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            51, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times_ValueOverMinimum, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 26
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_UNLOCK_2_CHAR, // KEY
            MISSION_EVENT_CHAR_UNLOCK, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            2, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            true, // REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 27
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_JUMP_100_TIMES, // KEY
            MISSION_EVENT_JUMP, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            100, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 28
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_PLAY_2_SPINNER_ROUND, // KEY
            MISSION_EVENT_PLAY_SPINNER, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            2, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            true, // REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 29
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_PLAY_WITH_RADIOACTIVE_BALL, // KEY
            MISSION_EVENT_PLAY_WITH_CHAR, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            37, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times_With_Character, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 30
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_COLLECT_2_SPEED_BURST, // KEY
            MISSION_EVENT_GOT_SPEED_BURST, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            2, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 31
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_SHARE_SCORE, // KEY
            MISSION_EVENT_SHARE_SCORE, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            true, // REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 32
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_PLAY_5_TIMES_NIGHT_MODE, // KEY
            MISSION_EVENT_PLAY_GAME, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            5, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times_Night_Mode, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 33
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_SCORE_BEAT_BEST, // KEY
            MISSION_EVENT_BEAT_BEST_SCORE, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 34
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_COLLECT_50_CURRENCY, // KEY
            MISSION_EVENT_GOT_CURRENCY, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            50, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 35
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_BREAK_5_OBSTACLES_ONE_RUN, // KEY
            MISSION_EVENT_BREAK_OBSTACLE, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            5, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 36
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_SHARE_CHARACTER, // KEY
            MISSION_EVENT_SHARE_CHAR, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            true, // REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 37
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_SCORE_BETWEEN_60_70, // KEY
            MISSION_EVENT_SCORE, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            60, // MINIMUM TARGET RANGE
            70, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times_Value_Between_Min_Max, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 38
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_PLAY_SPECIAL_BALL_NIGHT_MODE, // KEY
            MISSION_EVENT_PLAY_SPECIAL_BALL, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times_Night_Mode, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 39
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_COLLECT_5_GIFTS, // KEY
            MISSION_EVENT_COLLECT_A_GIFT, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            5, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            true, // REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 40
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_UNLOCK_3_CHAR, // KEY
            MISSION_EVENT_CHAR_UNLOCK, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            3, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            true, // REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 41
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_JUMP_50_TIMES_ONE_RUN, // KEY
            MISSION_EVENT_JUMP, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            50, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 42
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_PLAY_WITH_HEART_BALL, // KEY
            MISSION_EVENT_PLAY_WITH_CHAR, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            25, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times_With_Character, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 43
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_PLAY_15_TIMES, // KEY
            MISSION_EVENT_PLAY_GAME, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            15, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 44
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_COLLECT_4_SPEED_BURST, // KEY
            MISSION_EVENT_GOT_SPEED_BURST, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            4, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 45
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_SHARE_SCORE, // KEY
            MISSION_EVENT_SHARE_SCORE, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            true, // REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 46
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_PLAY_3_SPINNER_ROUND, // KEY
            MISSION_EVENT_PLAY_SPINNER, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            3, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            true, // REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 47
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_SCORE_OVER_80_POINTS, // KEY
            MISSION_EVENT_SCORE, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            81, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times_ValueOverMinimum, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 48
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_SHARE_CHARACTER, // KEY
            MISSION_EVENT_SHARE_CHAR, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            true, // REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 49
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_HEADSTART_5_TIMES, // KEY
            MISSION_EVENT_HEADSTART, // EVENT
            true, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            5, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        ),

		// --------------------------------------------------- MISSION 50
        new stMissionDefinition(
            clMissionLocStrings.cMSTR_SCORE_BEAT_BEST, // KEY
            MISSION_EVENT_BEAT_BEST_SCORE, // EVENT
            false, // OVER TIME
            false, // DISPLAY REMAINING!
            string.Empty, // if true, should set to null empty or do not consider it
            1, // TARGET AMOUNT
            0, // TARGET SUBTYPE
            0, // MINIMUM TARGET RANGE
            0, // MAXIMUM TARGET RANGE
            MISSION_REWARD_TYPE_COINS, // REWARD TYPE
            REWARD_LV_1, // REWARD AMOUNT
            -1, // SPECIAL REQUEST
            clMissionCallbacks.MCB_Execute_X_Times, // EVALUATION CALLBACK
            false, // DO NOT REQUIRE IMMEDIATE EVALUATION
            string.Empty // ACHIEVEMENTS CAN BE ALSO NOTIFICATION CENTER MSGS
        )
    };

    public static int MISSION_COUNT = missionDefinitions.Length;
}
