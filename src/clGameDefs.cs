//=============================================================================
//  PURPOSE: Has all game defines for this specific title.
//=============================================================================

using UnityEngine;
using System;

//-------------------------------------------------
//  Has all game defines for this specific title.
//-------------------------------------------------
public class clGameDefs
{
    //-------------------------------------------------
    //  INFO_APP start
    public const int cAPP_ID = 15;                                              //App ID in iTunes
    /// <summary>
    /// The version text is repeated inside cAPP_COPYRIGHT below, so both strings have to be changed
    /// together; nothing here builds one from the other.
    /// </summary>
    public const string cVERSION = "1.0.14A";                                   //App version number.
    public const string cAPP_NAME = "Path Switch";                              //App name
    public const string cAPP_COPYRIGHT = "copyright (c) 2018 calvora (v1.0.14A)";
    /// <summary>
    /// Width and height together give a 3:4 portrait frame; cASPECT_RATIO below is a separate
    /// literal, not computed from them, so it does not follow if these change.
    /// </summary>
    public const int cSCREEN_VIRTUAL_WIDTH = 768;                               //Native width for Unity3D portrait build in half.
    public const int cSCREEN_VIRTUAL_HEIGHT = 1024;                             //Native height for Unity3D portrait build in half.
    public const float cASPECT_RATIO = 0.7496617f;                              //Aspect ratio.
    public const int cTARGET_FRAME_RATE = 60;                                   //Number of frames per second.
    public const int cNUMBER_PRODUCTS = 106;
    public const int cSCORE_MULTIPLIER = 10;                                    //Score multiplier as game advances.
    //  INFO_APP end
    //-------------------------------------------------
    public const int cDEFAULT_TIME_COUNTER = 30;
    // Rate this game URL.
    public const string cRATE_APP_URL_IOS = "https://itunes.apple.com/app/id1333018036";
    public const string cRATE_APP_URL_ADR = "market://details?id=com.telbetor.bendyroad";

    //-------------------------------------------------
    // Game elements.
    public const int cGAME_ELEMENT_NULL = -1;
    /// <summary>
    /// Element IDs are plain ints, so each must differ from the others and from cGAME_ELEMENT_NULL
    /// (-1), which stands for no element; the ball is 0 and particles 100.
    /// </summary>
    public const int cGAME_ELEMENT_BALL = 0;
    public const int cGAME_ELEMENT_PARTICLE = 100;
    //-------------------------------------------------
    //Tags
    public const string cTAG_PLAYER = "Player";

    //-------------------------------------------------
    //LayerMasks
    public const string cLAYERMASK_CURVES = "Curves";
    /// <summary>
    /// These hold layer names, not bit masks, so Unity code has to turn a name into a layer index
    /// or mask before testing against it.
    /// </summary>
    public const string cLAYERMASK_BRIDGE_TRIGGER = "BridgeTrigger";

    //-------------------------------------------------
    //Resource paths.
    public const string cPREFAB_PLAYFIELD_PATH = "Playfield";
    /// <summary>
    /// Path and name are equal here; paths are relative to a Resources folder, as clGameManager
    /// shows by passing cPREFAB_ENGINE_NAME and cPREFAB_HUD_NAME straight to Resources.Load.
    /// </summary>
    public const string cPREFAB_PLAYFIELD_NAME = "Playfield";
    //Resources/Menus
    public const string cPREFAB_MENU_MAIN = "Menus/MenuMain";
    public const string cPREFAB_MENU_PAUSED = "Menus/MenuPaused";
    //Resources/Managers
    public const string cPREFAB_MANAGER_PATH = "Managers/";
    /// <summary>
    /// cPREFAB_MANAGER_PATH ends in a slash so a name can follow it directly: Managers/ plus
    /// GameManager gives Managers/GameManager.
    /// </summary>
    public const string cPREFAB_MANAGER_PROFILE_NAME = "ProfileManager";
    public const string cPREFAB_MANAGER_GAME_NAME = "GameManager";
    public const string cPREFAB_MANAGER_SOUND_NAME = "SoundManager";
    public const string cPREFAB_MANAGER_AD_NAME = "AdManager";
    public const string cPREFAB_MANAGER_TAPDAQ_NAME = "TapdaqManager";
    public const string cPREFAB_MANAGER_IAP_NAME = "IAPManager";
    public const string cPREFAB_MANAGER_CROSS_NAME = "CrossManager";
    //Resources/HUD
    public const string cPREFAB_HUD_NAME = "HUD";
    //Resources/Engine
    public const string cPREFAB_ENGINE_NAME = "Engine";

    //-------------------------------------------------
    //Music
    //0 - Menu; 1 - Game Play
    public const int cMUSIC_MENU = 0;
    public const int cMUSIC_GAME = 1;
    public const string cMUSIC_NAME_MENU = "00_Menu";

    //Sound.
    public const int cSOUND_CLICK_TAP = 0;
    /// <summary>
    /// Sound IDs run from 0 through 31 with no gaps or repeats; clHUD passes cSOUND_CLICK_TAP to
    /// the sound manager's mPlaySound, so a new sound needs a number not already taken.
    /// </summary>
    public const int cSOUND_GAME_OVER = 1;
    public const int cSOUND_COIN = 2;
    public const int cSOUND_BOUNCE = 3;
    public const int cSOUND_DASH = 4;
    public const int cSOUND_WOSH = 5;
    public const int cSOUND_JUMP = 6;
    public const int cSOUND_LAND = 7;
    public const int cSOUND_TRANSITION = 8;
    public const int cSOUND_INTRO = 9;
    public const int cSOUND_BARRIER = 10;
    public const int cSOUND_RESULT = 11;
    public const int cSOUND_CAM_SHUTTER = 12;
    public const int cSOUND_SPIN_NOTCH = 13;
    public const int cSOUND_SPIN_NOTE_1 = 14;
    public const int cSOUND_SPIN_NOTE_2 = 15;
    public const int cSOUND_SPIN_NOTE_3 = 16;
    public const int cSOUND_SPIN_NOTE_4 = 17;
    public const int cSOUND_SPIN_WIN = 18;
    public const int cSOUND_SPIN_LOOP = 19;
    public const int cSOUND_GIFT_POP = 20;
    public const int cSOUND_START_GIFT = 21;
    public const int cSOUND_UNLOCK_PLAYER = 22;
    public const int cSOUND_MENU_PING = 23;
    public const int cSOUND_CURRENCY_INC_LOOP = 24;
    public const int cSOUND_HEADSTART = 25;
    public const int cSOUND_OBSTACLE_EXPLODES_1 = 26;
    public const int cSOUND_PROMPT_TRY_NEW_BALL = 27;
    public const int cSOUND_MISSION_COMPLETED = 28;
    public const int cSOUND_SMOOTH_MOVE = 29;
    public const int cSOUND_GAME_POINT = 30;
    public const int cSOUND_NEW_BEST = 31;

    //-------------------------------------------------
    //Particles.
    public const string cPREFAB_PARTICLE_PATH = "Particles/PAR_";
    public const string cPARTICLE_NULL = "";
    /// <summary>
    /// Particle names are suffixes: cPREFAB_PARTICLE_PATH ends in PAR_ rather than a full name, so
    /// joined with cPARTICLE_COIN it reads Particles/PAR_Coin.
    /// </summary>
    public const string cPARTICLE_COIN = "Coin";
    public const string cPARTICLE_MENU_REWARD_COLLECT = "MenuRewardCollect";
    public const string cPARTICLE_PLAYER_EXPLODE = "PlayerExplode";
    /// <summary>
    /// An array cannot be const, so this is static readonly: the reference is fixed, but any code
    /// can still overwrite an element. Six colour variants, indices 0 to 5; any other index throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static readonly string[] cPARTICLE_PAD_HIT = { "PadHit_Blue", "PadHit_Purple", "PadHit_DeepPurple", "PadHit_Green", "PadHit_Orange", "PadHit_Red", };
    /// <summary>
    /// Kept outside cPARTICLE_PAD_HIT, so no index into that array reaches the black variant.
    /// </summary>
    public const string cPARTICLE_PAD_HIT_BLACK = "PadHit_Black";
    public const string cPARTICLE_PHOTO_FLASH = "PhotoFlash";
    public const string cPARTICLE_SPINNER_START = "StartSpinner";
    public const string cPARTICLE_PRIZE_FLASH = "PrizeFlash";
    public const string cPARTICLE_GIFT_CONFETI = "GiftConfeti";
    public const string cPARTICLE_UNLOCK_CONFETI = "UnlockConfeti";
    public const string cPARTICLE_HEADSTART_BURST = "HeadStartBurst";

    /// <summary>
    /// Obstacle effect names share the OBS_ prefix, so with the path prefix the barrier one becomes
    /// Particles/PAR_OBS_Static.
    /// </summary>
    public const string cPARTICLE_OBSTACLE_BARRIER = "OBS_Static";
    public const string cPARTICLE_OBSTACLE_ROTATOR = "OBS_Rotator";
    public const string cPARTICLE_OBSTACLE_MACHINE_UP_DOWN = "OBS_MachineUpDown";
    public const string cPARTICLE_OBSTACLE_MACHINE_BACK_FORTH = "OBS_MachineBackForth";
    public const string cPARTICLE_OBSTACLE_SPIKES = "OBS_Spikes";
    public const string cPARTICLE_OBSTACLE_DROPDEAD = "OBS_DropDead";
    public const string cPARTICLE_OBSTACLE_SCALLER = "OBS_Scaller";
    public const string cPARTICLE_OBSTACLE_STATIC_UP = "OBS_StaticUp";

    /// <summary>
    /// Unlike everything above, a mutable static that any code may change at run time; it starts
    /// false and is distinct from clGameData.pPaused, which mSetPause in clGameManager writes.
    /// </summary>
    public static Boolean cPAUSED = false;

    //-------------------------------------------------
    //Structure to store game objects (element) definitions.
    public struct stElementDef
    {
        /// <summary>
        /// As a struct, stElementDef is copied on assignment and when passed by value, so changing
        /// a copy's fields leaves the source unchanged; a default instance has null strings and pID
        /// 0, the same number as cGAME_ELEMENT_BALL.
        /// </summary>
        public int pID;                                                         //ID that defines this element globally to the game.
        public string pName;                                                    //The name for this element type.
        public string pAssetPath;                                               //The asset path for this element type (prefab).

        //  Class constructor.
        public stElementDef (int aID, string aName, string aAssetPath)
        {
            //  Save parameters.
            this.pID = aID;
            // The constructor stores its arguments as given, with no checks, so a null name or
            // path passes straight through.
            this.pName = aName;
            this.pAssetPath = aAssetPath;
        }
    }
}
