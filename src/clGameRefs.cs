/*
 * Static slots through which the game's managers and scene objects reach each other; the class
 * only declares them, so each stays null until other code assigns it. clGameManager sets
 * pGameManager in Start, fills pEngine and pHUD in mCreateEngine and mCreateHUD, and sets both
 * back to null in mHoldersDestroy.
 */
using UnityEngine;

public class clGameRefs
{
    //-------------------------------------------------
    //Holders.
    public static clGenericHolder<clMainCamera> pMainCamera;
    public static clGenericHolder<clMenuCamera> pMenuCamera;
    public static clGenericHolder<clMenuManager> pMenuManager;                  //Object manager.
    public static clLoader pLoader;                                             //Loads game.
    public static clSoundManager pSoundManager;                                 //Sound/music manager.
    public static clProfileManager pProfileManager;                             //Keeps track of profile for game.
    public static clIAPManager pIAPManager;                                     //In-app purchase manager.
    public static clAdManager pAdManager;
    public static clGameManager pGameManager;
    public static clGenericHolder<clPlayfield> pPlayfield;
    public static clGenericHolder<clEngine> pEngine;
    public static clGenericHolder<clHUD> pHUD;
}
