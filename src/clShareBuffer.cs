/*
 * Coordinates screenshot sharing through a static instance and a helper camera. A caller first
 * runs one SetupPivot_ method, which fills that pivot's sprite or text and activates only that
 * pivot, then calls RequestGrabScreen, which switches the camera on and enters STATE_GRAB_WAIT.
 * Update polls the camera's grabFinished flag, keeps the captured texture if there is one, turns
 * the camera and all pivots off, returns to idle and posts the caller's notification. GIF
 * recording is tracked separately by flags that the start, stop, kill and recorder callback
 * methods set.
 */
using UnityEngine;
using System.IO;

public class clShareBuffer : MonoBehaviour
{
    public static clShareBuffer instance;

    public enum eShareState
    {
        STATE_IDLE = 0,
        STATE_GRAB_WAIT,
    }

    public clShareBufferCamera shareCam;

    //
    // GIF SHARING/RECORDING
    //
    [Header("Gif Sharing")]
    public bool gifSharingEnabled = false;
    public Texture2D gifWatermarkTexture;
    public bool isRecordingGif = false;
    public bool hasRecordedGif = false;
    public bool hasSavedGif = false;
    public string gifPath;
    public float gifSaveProgress;

    //
    // STATIC IMAGE SHARING
    //
    [Header("Static Sharing")]
    public bool canShareImage = false;
    public Texture2D shareImage;
    public int shareImageRect;

    //
    // STATUS
    //
    [Header("Status")]
    public bool pivotWasSetup = false;          // control by clShareBuffer, used to check if there was any pivot setup for sharing, if not, a warning will be thrown in console
    public eShareState currentState = eShareState.STATE_IDLE;   // controlled by clShareBuffer
    public string notificationWhenDone;          // controlled by clShareBuffer

    //
    // SHARE PIVOTS ARRAY
    //
    [Header("Share Pivots Array")]
    public GameObject[] sharePivots;
    public const int SHARE_PIVOT_SCORE_SHARE = 0;        
    public const int SHARE_PIVOT_CHARACTER_SHARE = 1;    
    public const int SHARE_PIVOT_GIF_WATERMARK = 2;

    //
    // 0 - SCORE SHARE
    //
    [Header("PIVOT - SCORE SHARE")]
    public SpriteRenderer mainCamImage;
    public TextMesh txtHighScore;

    //
    // 1 - CHARACTER SHARE
    //
    [Header("PIVOT - CHARACTER SHARE")]
    public GameObject objCharacterShop;
    public TextMesh txtCharacterShareRant;

    //
    // 2 - GIF WATERMARK
    //
    [Header("PIVOT - GIF WATERMARK")]
    public TextMesh txtGifShareHighscore;

    void Awake()
    {
        instance = this;

        canShareImage = false;
        pivotWasSetup = false;

        currentState = eShareState.STATE_IDLE;

        // The share camera stays inactive until a grab is requested and is switched off again once
        // the grab finishes.
        shareCam.gameObject.SetActive(false);

        // disable all pivots
        DisableAllSharePivots();
    }

    //
    // USED FOR ALL THE REGULAR SHARE THINGS
    //
    public void RequestGrabScreen(bool addWatermark, string notification)
    {
        // Only one grab can be pending; a second request while waiting is logged and ignored, and
        // the first request's notification is kept.
        if (currentState != eShareState.STATE_IDLE)
        {
            Debug.Log("Error: already trying to grab a screen!");
            return;
        }

        // A grab without a set-up pivot still goes ahead with only a console warning, because
        // DisableAllSharePivots clears the flag after every grab.
        if (!pivotWasSetup)
        {
            Debug.Log("WARNING: DID YOU FORGET TO SETUP THE PIVOT BEFORE THE GRAB?");
        }

        shareCam.gameObject.SetActive(true);

        canShareImage = false;

        shareCam.RequestScreenGrab(addWatermark);

        notificationWhenDone = notification;
        currentState = eShareState.STATE_GRAB_WAIT;
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        switch (currentState)
        {
            case eShareState.STATE_IDLE:
                break;

            case eShareState.STATE_GRAB_WAIT:
                // RequestScreenGrab resets grabFinished and the camera's OnPostRender sets it, so
                // this waits at least until that camera renders.
                if (shareCam.grabFinished)
                {
                    // check if image was successfully grabbed
                    if (shareCam.sharePictureGrab)
                    {
                        shareImage = shareCam.sharePictureGrab;
                        shareImageRect = shareCam.textureGrabRect;
                        canShareImage = true;
                    }
                    else
                    {
                        // With no texture on the camera, sharing is unavailable for this grab, but
                        // the state still returns to idle and the notification is still posted.
                        canShareImage = false;
                    }

                    // go back to idle
                    shareCam.gameObject.SetActive(false);
                    // This turns the pivots off and clears pivotWasSetup, so every grab needs a
                    // fresh SetupPivot_ call.
                    DisableAllSharePivots();
                    currentState = eShareState.STATE_IDLE;

                    // notify caller claiming that we're done, use target notification so caller can share it
                    if (notificationWhenDone != string.Empty)
                    {
                        // shareImage, shareImageRect and canShareImage are already set when
                        // listeners receive this; an empty name posts nothing.
                        clNotificationCenter.PostNotification(this, notificationWhenDone);
                    }
                }
                break;
        }
    }

    void DisableAllSharePivots()
    {
        pivotWasSetup = false;

        for (int i = 0; i < sharePivots.Length; i++)
        {
            sharePivots[i].SetActive(false);
        }
    }

    void EnableSharePivot(int pivotID)
    {
        pivotWasSetup = true;

        for (int i = 0; i < sharePivots.Length; i++)
        {
            // Activates only the entry at pivotID. An ID outside the array leaves every pivot off
            // but still marks a pivot as set up.
            sharePivots[i].SetActive(i == pivotID);
        }
    }

    public void SetupPivot_ScoreShare(int highScore)
    {
        // set image according to whatever background we're facing right now
        Texture2D tex = clGameRefs.pMainCamera.pScript.sharePictureGrab;
        if (tex != null)
        {
            // The sprite rect is screen-sized from the texture's corner, with a centred pivot and
            // 100 pixels per unit, so the main camera's grab texture must be at least
            // screen-sized.
            Sprite sp = Sprite.Create(tex,
                                            new Rect(0, 0, Screen.width, Screen.height),
                                            new Vector2(0.5f, 0.5f), 100);
            if (sp != null)
            {
                mainCamImage.sprite = sp;
            }
        }

        // set the highscore
        txtHighScore.text = highScore.ToString();

        // enable the pivot
        EnableSharePivot(SHARE_PIVOT_SCORE_SHARE);
    }

    /// <summary>
    /// charID indexes the theme's player materials directly, and the rant text is chosen by the
    /// current language index.
    /// </summary>
    public void SetupPivot_CharacterShare(int charID)
    {
        // set the proper character mesh
        objCharacterShop.GetComponent<Renderer>().material = clThemeManager.GetInstance().playerMaterials[charID];

        // set the rant
        txtCharacterShareRant.text = clLocStrings.cLST_CHAR_SHARE_CHECK_JUST_UNLOCKED[clGameData.pLocalization.pLanguageIdx];

        // enable the pivot
        EnableSharePivot(SHARE_PIVOT_CHARACTER_SHARE);
    }

    public void SetupPivot_GifWatermark(int highScore)
    {
        // set the highscore
        txtGifShareHighscore.text = highScore.ToString();

        // enable the pivot
        EnableSharePivot(SHARE_PIVOT_GIF_WATERMARK);
    }

    //
    // SPECIFIC FUNCTIONS FOR GIF HANDLING
    //
    public static bool GifSupported()
    {
        // Reads the static instance, so an Awake must have run first.
        return instance.gifSharingEnabled;
    }

    /// <summary>
    /// Clears the results of any earlier recording before flagging a new one; unlike
    /// KillGifRecording, it does not delete an already saved file.
    /// </summary>
    public void StartGifRecording()
    {
        hasRecordedGif = false;
        hasSavedGif = false;
        gifSaveProgress = 0.0f;
        isRecordingGif = true;
    }

    public void StopGifRecording()
    {
        isRecordingGif = false;
        hasRecordedGif = true;
    }

    public void PauseGifRecording()
    {
        if (!isRecordingGif)
        { 
            return;
        }
    }    

    public void ResumeGifRecording()
    {
        if (!isRecordingGif)
        {
            return;
        }
    }

    public void KillGifRecording()
    {
        // Deletes only a file reported through Recorder_OnFileSaved, and only if it still exists
        // at gifPath.
        if (hasSavedGif)
        {
            if (File.Exists(gifPath))
            {
                File.Delete(gifPath);
            }
        }

        isRecordingGif = false;
        hasRecordedGif = false;
        hasSavedGif = false;
        gifSaveProgress = 0.0f;
    }

    /// <summary>
    /// Records that the GIF reached disk and where it is; the id argument is ignored.
    /// </summary>
    void Recorder_OnFileSaved(int id, string path)
    {
        hasSavedGif = true;
        gifPath = path;
    }

    void Recorder_OnFileSaveProgress (int id, float progress)
    {
        gifSaveProgress = progress;
    }

    void Recorder_OnPreProcessingDone()
    {
    }
}
