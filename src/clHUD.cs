/*
 * Draws the in-game score and drives the pause button. Awake tints the score text for night or
 * bright mode from the profile; Start places the label by the camera's aspect ratio, resets the
 * shown score and hooks mBtnPause to the button. Update then calls the button's mInput every
 * frame, and releasing it posts NTF_PAUSE, which clGameManager answers by toggling pause.
 */
using UnityEngine;
using System;

/// <summary>
/// Displays HUD elements for the game play screen.
/// </summary>
public class clHUD : MonoBehaviour
{
    //////////////////////////////////////////////
    // Members
    //////////////////////////////////////////////

    [System.Serializable]
    public class clBtPause
    {
        public Transform pTransform;
        public clButton pScript;
    }

    [System.Serializable]
    public class clEntry
    {
        public Transform pTransform;
        public TextMesh pValue;

        [HideInInspector]
        public int pNumber;
    }

    private enum enAligment
    {
        Null,
        Left,
        Right,
        Top,
        Bottom,
    }

    private bool pEnabled;

    private Transform pTransform;

    public clEntry pScore;
    public clBtPause pBtPause;

    public Color colorNightMode;
    public Color colorBrightMode;

    Vector2[] cPOSITION_SCORE = {
            new Vector2 (-3.5f, 4.37f),
            new Vector2 (-3.08f, 4.37f),
        new Vector2(-2.89f, 4.37f),
        new Vector2(-2.77f, 4.37f),
        new Vector2(-2.7f, 4.37f),
        new Vector2(-2.57f, 4.37f),
        new Vector2(-2.46f, 4.6f),
    };



    //////////////////////////////////////////////
    // Subroutines
    //////////////////////////////////////////////
    public void mEnabled(bool aEnabled)
    {
        pEnabled = aEnabled;
    }

    public void mUpdateValues()
    {
        // Clearing the text while the stored number is 0 means a fresh round shows a blank label,
        // not the 0 that Start writes, until the score changes.
        if (pScore.pNumber == 0)
        {
            pScore.pValue.text = string.Empty;
        }

        // While clEngine.tutorialModeActive is set, which clGameManager does for a tutorial run,
        // the label is never refreshed.
        if (clEngine.tutorialModeActive) return;

        // Text is rebuilt only on change: stored 0 and score 3 sets pNumber to 3 and formats it; a
        // repeat call with score 3 does nothing.
        if (pScore.pNumber != clGameData.pProperties.pScore)
        {
            pScore.pNumber = clGameData.pProperties.pScore;
            pScore.pValue.text = clAuxFunctions.mFormatValue(pScore.pNumber); 
        }
    }

    private void mBtnPause(clButton.enControlState aState)
    {
        switch (aState)
        {
            case clButton.enControlState.Down: //DON'T
                clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_CLICK_TAP);
                break;

            case clButton.enControlState.Up: //DO
                // Sound on press, action on release; clGameManager registers for NTF_PAUSE in its
                // Awake and calls mSetPause with the opposite of its current state.
                clNotificationCenter.PostNotification(this, "NTF_PAUSE");
                break;
        }
    }

    //////////////////////////////////////////////
    // Unity3D
    //////////////////////////////////////////////

    private void Awake()
    {
        pTransform = transform;

        if(clGameRefs.pProfileManager.mGetNightMode() == false) {
            pScore.pValue.color = colorBrightMode;
        } else {
            pScore.pValue.color = colorNightMode;

        }
            


    }

    void Start()
    {
        //  Make sure our values are 'clean'.
        float lAspect;
        Vector2 lOffset;
        int distToCorner = 0;

        // Position of label for high score
        lAspect = clGameRefs.pMainCamera.pScript.pCamera.aspect;
        lOffset = Vector2.zero;

        // Each later test overrides the earlier, so the highest threshold reached wins: aspect
        // 0.5625 passes 0.46 and 0.56 but not 0.58, giving index 5, x -2.57. Below 0.46 nothing
        // matches and index 0 stays, the same as for 0.75 and wider.
        if(lAspect >= 0.46f)
        {
            distToCorner = 6;
        }

         if(lAspect >= 0.56f)
        {
            distToCorner = 5;
        }

        if(lAspect >= 0.58f) {
            distToCorner = 4;
        }

        if(lAspect >= 0.6f) {
            distToCorner = 3;
        }

        if (lAspect >= 0.62f)
        {
            distToCorner = 2;
        }

        if(lAspect >= 0.66f) {
            distToCorner = 1;
        }
        




        //  Asign position.
        if(lAspect >= 0.75f)
        {
           distToCorner = 0;
        } 
  
        pScore.pTransform.position = new Vector3 (cPOSITION_SCORE[distToCorner].x, cPOSITION_SCORE[distToCorner].y, pScore.pTransform.position.z);
        
        pScore.pValue.GetComponent<Renderer>().sortingOrder = -1;
        pScore.pValue.text = "0";
        pScore.pNumber = 0;





        mUpdateValues ();
        // Start runs before this object's first Update, so the handler is in place before mInput
        // is first called.
        pBtPause.pScript.mOnEvent = mBtnPause;

        pEnabled = true;

    }
    void Update()
    {
        // Update still runs while Time.timeScale is 0, so the button keeps being read during
        // pause.
        pBtPause.pScript.mInput();
    }

    void LateUpdate()
    {
    }

}
