/*
 * Controls the in-game camera. It follows the jumper while the jumper is in RAY_DRIVE, and once
 * death is signalled it plays a sequence that orbits the ladder and then stops GIF recording.
 * Update chooses between the two: ProcessDeathCam takes over whenever camDeathState is nonzero.
 * Awake registers the camera in clGameRefs, so other scripts reach it through pMainCamera. It also
 * keeps a screen-sized texture, filled once after rendering when RequestGrabScreen is called, and
 * sets the background color.
 */
using UnityEngine;
using UnityEngine.UI;

public class clMainCamera : MonoBehaviour
{
	private bool 						pEnabled;
	private	Transform				        pTransform;
	public	Camera					        pCamera;

	//2019

	private readonly Vector3    cDEFAULT_POS  = new Vector3(0, 1.755019f, -2.401887f);
	private			 float 			pOffsetX;
	private 		 float 			pScaleHeight;

//2020

	public struct stViewSize
	{
		public float pWidth;
		public float pHeight;

		public void mSetCurrent(float aOrthographicSize, float aAspectRatio)
		{
			// Orthographic size is half the view height, so size 5 at aspect 0.5 gives a height of
			// 10 and a width of 5.
			pHeight = 2 * aOrthographicSize;
			pWidth  = pHeight * aAspectRatio;
		}
	}

	public struct stAperture
	{
		public float pFront;
		public float pBack;
	}

	[HideInInspector]
	public	stViewSize		pViewSize;
	[HideInInspector]
	public	stAperture		pAperture;
	[HideInInspector]
	public 	float			pAR;

	public Texture2D sharePictureGrab;

	private	bool							pGrabScreen;
	
	[HideInInspector]
	public int pTextureGrabRect;

	private int pChangeColorIdx;

	#region COLOR
	////////////////////////////

	public float deathElapsedTime;

	public Color    modeBright;
	public Color    modeNight;

	public const int cCUSTOM_COLOR_RED = 0;
	public const int cCUSTOM_COLOR_PURPLE = 1;
	public const int cCUSTOM_COLOR_GREEN = 2;
  public const int cCUSTOM_COLOR_BLUE = 3;
  public const int cCUSTOM_COLOR_YELLOW = 4;
  public const int cCUSTOM_COLOR_PINK = 5;

	public Color[]  pCustomColorArray;

    // 122019
    public void mSetFilters(bool aEnabled)
    {
    }

	private void mApplyQualitySettings()
	{
		// Forces High quality and the fixed target frame rate on every device.
		clGameData.pQuality = clGameData.enGameQuality.High;

		Application.targetFrameRate = clGameDefs.cTARGET_FRAME_RATE;


	}

	public void mReset()
	{

	}

	void Awake()
	{
		//Texture Grab

		pTextureGrabRect = 256;

		// The grab rect is 256, or 128 when either screen side is under 512.
		if (Screen.width < 512 || Screen.height < 512 )
		{
			pTextureGrabRect = 128;
		}

		// The texture matches the screen size so that a full-frame read fits.
		sharePictureGrab = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

		if ( null == sharePictureGrab )
		{
			Debug.Log("ERROR: Unable to initialize texture for screen grabbing!");
		}

		pGrabScreen = false;

		mApplyQualitySettings();

		pTransform					=	transform;

		pCamera					=	GetComponent<Camera>();

        // Registers this camera in clGameRefs so other scripts reach it through pMainCamera.
        GameObject aObject				= GameObject.Find("MainCamera");
		clGameRefs.pMainCamera			= new clGenericHolder<clMainCamera>();
		clGameRefs.pMainCamera.mAssign(ref aObject);
	}

	public void RequestGrabScreen()
	{
		pGrabScreen = true;
	}

	void OnPostRender()
	{
		// One-shot: the flag is cleared before reading, so each RequestGrabScreen yields a single
		// capture. ReadPixels copies from the bottom-left of the current render target, clamped to
		// the texture size, and Apply uploads the result.
		if (pGrabScreen)
		{
          

			pGrabScreen = false;

			int _captureWidth  = Screen.width / 2;
			int _captureHeight = Screen.height / 2;

			sharePictureGrab.ReadPixels( 
                                          new Rect(0, 
           						           0, 
                                          Mathf.Min(Screen.width, sharePictureGrab.width), 
                                          Mathf.Min(Screen.height, sharePictureGrab.height)
                                             ), 
                                          0, 
                                          0, 
                                          false
                                        );


                        sharePictureGrab.Apply();


		}

	}

void Start()
{
        // View size and apertures are measured from the camera's configured size before that size
        // is overwritten below.
        pViewSize.mSetCurrent(pCamera.orthographicSize, pCamera.aspect);
        pAperture.pBack  = pViewSize.pWidth;
        pAperture.pFront = pViewSize.pWidth;

        float sizeReqiure = 0.56f / pCamera.aspect; //0.5625f is the 16:9 aspect.
        // For example, aspect 0.5625 gives 0.56 / 0.5625 ≈ 0.996 and a size of about 6.23. At any
        // aspect, the visible width stays at 2 × 0.56 × 6.26 ≈ 7.01 units.
        pCamera.orthographicSize = sizeReqiure * 6.26f;

        pEnabled = true;
    }

    public void ProcessDeathCam()
    {
        clJumper jumperRef      = clGameRefs.pEngine.pScript.jumper;
        clMaestro maestroRef    = clGameRefs.pEngine.pScript.maestro;

        // 0 is off, 1 is a short delay with a slow drift, 2 recenters the ladder and 3 orbits it.
        // SetupCamDeathState starts the sequence at 1.
        switch (camDeathState)
        {
          case 0:
            break;

          case 1:

            deathElapsedTime += Time.deltaTime;

            if (deathElapsedTime > 0.2f)
            {
                // The dummy sits at a world corner scaled by the radius and is aimed at the
                // midpoint, giving the pose the camera eases toward.
                dummy.position = new Vector3( (clMaestro.structureRadius * 0.5f),
                                                (clMaestro.structureRadius * 0.5f),
                                                (clMaestro.structureRadius * 0.5f));

                dummy.LookAt(clMaestro.structureMidPoint);

                transform.position = Vector3.Lerp(transform.position, dummy.position, 0.001f);
                transform.rotation = Quaternion.Lerp(transform.rotation, dummy.rotation, 0.02f);
            }


            // Moves on after 0.3 s. The result sound is skipped in try-new-ball mode.
            if (deathElapsedTime > 0.3f)
            {
				camDeathState++;

				if( !clEngine.tryNewBallModeActive)
				{
					clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_RESULT);
				}
            }
            break;

          case 2:

            // Moves the maestro, and its child steps with it, 10% of the remaining gap per frame
            // toward a point opposite the midpoint. The gap shrinks geometrically until it is
            // under 0.5.
            Vector3 target = -(clMaestro.structureMidPoint* 0.05f);

			Vector3 vdiff = target - maestroRef.transform.position;

			maestroRef.transform.position += vdiff * 0.1f;

            if( Vector3.Distance(maestroRef.transform.position, target) < 0.5f)
            {
				camDeathState++;

				maestroRef.HideRecentObstacles();

				clGameRefs.pMainCamera.pScript.SetNightMode(false);
				// Starting the timer at 0 arms the GIF stop in state 3.
				stopGifRecordingElapsedTime = 0f;
            }

            dummy.position = new Vector3( clMaestro.structureRadius *0.5f,
                                            clMaestro.structureRadius * 0.5f,
                                            clMaestro.structureRadius * 0.5f);

            dummy.LookAt(clMaestro.structureMidPoint);

            transform.position = Vector3.Lerp(transform.position, dummy.position, 0.02f);
            transform.rotation = Quaternion.Lerp(transform.rotation, dummy.rotation, 0.2f);

            break;

             case 3:
                
                // Orbits the ladder at 45 degrees per second around the midpoint while the camera
                // backs off to 0.75 of the radius.
                maestroRef.transform.RotateAround(clMaestro.structureMidPoint, Vector3.up, 45 * Time.deltaTime);

                dummy.position = new Vector3(clMaestro.structureRadius * 0.75f,
                                            clMaestro.structureRadius * 0.75f,
                                            clMaestro.structureRadius * 0.75f);

                dummy.LookAt(clMaestro.structureMidPoint);

                transform.position = Vector3.Lerp(transform.position, dummy.position, 0.01f);
                transform.rotation = Quaternion.Lerp(transform.rotation, dummy.rotation, 0.2f);

                if (stopGifRecordingElapsedTime >= 0f)
                {
                    stopGifRecordingElapsedTime += Time.deltaTime;

                    if (stopGifRecordingElapsedTime > 0.5f)
                    {
                        // Setting -1 disarms the timer, so the stop is attempted only once.
                        stopGifRecordingElapsedTime = -1f;

                        if (clShareBuffer.instance.isRecordingGif == true)
                        {
                            clShareBuffer.instance.StopGifRecording();
                        }
                    }
                }

            break;
        }
    }
    #endregion
    //////////////////////
    //	Update

    public float stopGifRecordingElapsedTime;

    void Update()
    {

        // Nothing moves while the game is paused or before the engine reference exists.
        if (pEnabled && !clGameData.pPaused && clGameRefs.pEngine != null)
        {
            if (camDeathState != 0)
            {
                ProcessDeathCam();
                return;
            }

            HardFollowCamera();
        }

    }

	//2019

    public Transform dummy;

	public int camDeathState = 0;

    Vector3 translateRefVect = Vector3.zero;
    public float playerDistance = -3f;

    [Range(0.01f, 1f)]
	public float positionInterpolation = 0.2f;

    [Range(0.01f, 1f)]
    public float rotationInterpolation =0.2f;

    public void HardFollowCamera()
    {
        clJumper jumperRef = clGameRefs.pEngine.pScript.jumper;

		if (jumperRef.currentState != clJumper.ePlayerState.RAY_DRIVE)
		{
			return;
		}


        // This is the direction from tail to head, and playerDistance -3 puts the target 3 units
        // behind the head along it. Each frame closes 20% of the gap by default, so the camera
        // trails rather than snaps.
        Vector3 dir = (jumperRef.transform.position - jumperRef.tail.transform.position).normalized;
        Vector3 up = jumperRef.transform.up;

        Vector3 targetPos = jumperRef.transform.position + (dir * playerDistance);

        transform.position += (targetPos - transform.position) * positionInterpolation;

        transform.rotation = Quaternion.Lerp(   transform.rotation, Quaternion.LookRotation(jumperRef.tail.transform.forward, 
                                                                                            jumperRef.tail.transform.up),
                                                rotationInterpolation);
   	}


    public void ResetForNewRound()
    {
		camDeathState = 0;

        clJumper jumperRef = clGameRefs.pEngine.pScript.jumper;

        // Returns the camera to its fixed starting pose.
        transform.position = cDEFAULT_POS;

        transform.rotation = Quaternion.identity;

    }

    public void SetupCamDeathState()
    {
        camDeathState = 1;
        deathElapsedTime = 0;
    }

    public void DisableCamDeath()
    {
        camDeathState = 0;
    }

    public void SetNightMode(bool v)
    {
        if (v)
        {
            pCamera.backgroundColor = modeNight;
        }
        else
        {
            pCamera.backgroundColor = modeBright;
        }
    }

    public void SetCustomColor(int customColorID)
    {
      
        // customColorID must be a valid index into pCustomColorArray. The cCUSTOM_COLOR_ constants
        // give the values 0 to 5.
        pCamera.backgroundColor = pCustomColorArray[customColorID];
	}

}
