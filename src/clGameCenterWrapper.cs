/*
 * Wraps Google Play Games sign-in and leaderboard access behind a lazily created single instance,
 * and does nothing on any platform other than Android. mInitialize must run first. It activates
 * the Play Games platform as Social.Active and starts a silent sign-in, whose callback stores the
 * result in isGooglePlaySignedIn and notifies clGameRefs.pLoader. Asking for the leaderboard while
 * signed out records a pending request in googlePlayActionRequestType and signs in first. The
 * leaderboard then opens from the sign-in callback, and the loader is not notified.
 */
using UnityEngine;

public class clGameCenterWrapper 
{
   	static clGameCenterWrapper instance;
    
    #region "Google Play Stuff"
	const bool cENABLED 			= true;
    static bool isGooglePlaySignedIn;
	const int GOOGLE_ACTION_NONE	= -1;
	const int GOOGLE_ACTION_LEADERBOARD_SHOW = 0;
	const int GOOGLE_ACTION_LEADERBOARD_POST_SCORE = 1;
	static string googleLeaderboardPayID = "LEADERBOARD_ID_PLACEHOLDER";
    static string googleLeaderboardFreeID = "LEADERBOARD_ID_PLACEHOLDER";
	/// <summary>
	/// Holds at most one pending request. Every sign-in callback resets it to GOOGLE_ACTION_NONE,
	/// so after a failed sign-in the pending show is dropped.
	/// </summary>
	int googlePlayActionRequestType = GOOGLE_ACTION_NONE;
    #endregion
    
    #region "Private Variables"
    static System.Action<bool>     rd = null;
    #endregion

    #region "Public Properties"
    public static clGameCenterWrapper      pInstance
    {
        get
        {        
            if (instance == null)
            {
                instance = new clGameCenterWrapper();
            }

            return instance;
        }
    }
    #endregion

    #region "Public Functions"
    // init all localPlayer data in the Game Center
    public void mInitialize() 
	{
        if (Application.platform == RuntimePlatform.Android)
        {
            //Activate the Google Play platform.
			GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
			GooglePlayGames.PlayGamesPlatform.Activate();

            //Silent sign in, no UI.
            GooglePlaySignIn();
        }
    }

	// checks if the local player has sucessfully (or not) logged on the Game Center
	public bool mIsUserAuthenticated()
	{			
        bool aReturn = false;   
        
        if (Application.platform == RuntimePlatform.Android)
        {
            // Reflects only the last sign-in callback; until that callback arrives it is false.
            aReturn = isGooglePlaySignedIn;
        }
        
        return aReturn;
	}    

	// display the leaderboard
	public void mShowLeaderboard()
	{
        if (Application.platform == RuntimePlatform.Android)
        {
            //Leaderboard scores are linked to an account rather than a single device.
			GoogleShowLeaderboard();
        }
	}

	// reporting a score
	public void mReportScore(long aScore, string aLeaderBoardName) 
	{
        if (Application.platform == RuntimePlatform.Android)
        {    
            //Report leaderboard score for user.
			if (isGooglePlaySignedIn)
			{
				// The score is posted to googleLeaderboardFreeID.
				Social.ReportScore(aScore, googleLeaderboardFreeID, (bool success) => { } ); 
            } 
        }    
	}
    #endregion
    
    #region "Private Functions"
    ///////////////////////////////////////////////////////
	// Google 
	///////////////////////////////////////////////////////
	void GooglePlaySignIn () 
	{
        if (Application.platform == RuntimePlatform.Android)
        {
			Social.localUser.Authenticate((bool success) => 
			{
                // This callback runs after GooglePlaySignIn has returned, so the flag and the
                // pending request change only then.
                isGooglePlaySignedIn = success;				
			            
                if (success)
				{
					//Google Play sign in success!
					if (googlePlayActionRequestType == GOOGLE_ACTION_LEADERBOARD_SHOW)
					{
						GoogleShowLeaderboard();
					} 
					else
					{
                        if( clGameRefs.pLoader != null )
                        {
						    clGameRefs.pLoader.mGameCenterAuthenticateCallback();   
                        }
					}
				} 
				else
				{
                    //This fails on an emulator, but should succeed on a real device.
					//Google Play sign in failed.
					if( clGameRefs.pLoader != null )
                    {
                        clGameRefs.pLoader.mGameCenterAuthenticateCallback();   
                    }
				}
                
                googlePlayActionRequestType = GOOGLE_ACTION_NONE;
			});
		}
	}

	// Show the pre-defined Leaderboard provided by Google
	// Developers should create a Leaderboard for the game that a user can try to beat
	// Never use Leaderboard to provide a score who is anything other than a player's score in a game
	void GoogleShowLeaderboard()
	{
        if (Application.platform == RuntimePlatform.Android)
        {
			// Signed out, the show is deferred to the sign-in callback. Signed in, the cast below
			// needs Social.Active to be the Play Games platform, which Activate in mInitialize
			// sets up.
			if (!isGooglePlaySignedIn) 
			{
				googlePlayActionRequestType = GOOGLE_ACTION_LEADERBOARD_SHOW;
				GooglePlaySignIn();
			} 
			else 
			{
				//Show the leaderboard UI.  Show all time high scores.
				((GooglePlayGames.PlayGamesPlatform) Social.Active).ShowLeaderboardUI(googleLeaderboardFreeID);
			}	
        }
	}
    #endregion

}
