/*
 * Runs one round of the ladder game: it builds a ring of STEPS_COUNT step objects, attaches them
 * one after another as the player advances, and runs a small state machine that waits for the
 * jumper's death before moving to game over. Init must run first, because it fetches the enemy
 * factory, jumper and dispenser and builds the steps array. Process is the per-frame entry: it
 * advances the step color blend, then the round state, then updates each step that is attached or
 * still has a collider delay running. Coin and burst-powerup spawns are rationed by counters. The
 * death camera reads the static center and radius computed here.
 */
using UnityEngine;
using UnityEngine.UI;

public class clMaestro : MonoBehaviour
{
	/// <summary>
	/// Holds one of the STATE_ constants. Init sets STATE_INIT, and Process moves it forward from
	/// there.
	/// </summary>
	public  int   currentState;
	public  const int   STATE_INIT				 	= -1;
	public  const int   STATE_IDLE  			  = 0;
  public  const int   STATE_WAIT_PLAYER_GONE = 1;
  public  const int   STATE_WAIT_ENEMIES_GONE= 2;
	public  const int   STATE_GAME_OVER  	  	= 333;
  /////////////////////////////////////////

	public GameObject[] 	stepsPrefab;			//Reference to the prefabs
	/// <summary>
	/// The ring is filled by GenerateLadder, and each index equals that step's id. AttachNextStep
	/// wraps from STEPS_COUNT - 1 back to 0.
	/// </summary>
	public 	clStep[]  			stepsArray;
	/// <summary>
	/// currentStepID is the newest attached step and playerStepID is the step before it.
	/// playerStepID stays -1 until the first AttachNextStep.
	/// </summary>
	public  int 					currentStepID;
	public  int 					nextStepID;
	public  int 					playerStepID;

  /// <summary>
  /// This many EvaluateColorCycle calls pass between color transitions. With MOD_FastColorCycle
  /// set, every call starts one.
  /// </summary>
  public const int cCOLOR_CYCLE_COUNT = 6;
  public const int cCOLOR_CYCLE_EARLY_COUNT = 1;
  public const float cSTEPS_TRANSPARENT_ALPHA = 0.2f;
  /// <summary>
  /// This is the lowest burst target. After the first burst spawns, the target lies between 5 and
  /// 14.
  /// </summary>
  public const int cPOWERUP_BURST_BASE_FREQUENCY = 5;

  /// <summary>
  /// These index into cSTEPS_COLOR. ProcessColorCycle blends from the previous index to the current
  /// one.
  /// </summary>
  public int previousStepsColorIndex;
  public int currentStepsColorIndex;

  public enColors pColor;

public enum enColors
{
    A = 0, B, C, D, E, F
};
public struct ColorMat
{
public Color pA;
public Color pB;
public Color pC;

public ColorMat(ref Color aA, ref Color aB, ref Color aC)
{
pA = aA;
pB = aB;
pC = aC;
}
};

public static Color cCOLOR_S_0	 = new Color32(050, 136, 233, 255);
public static Color cCOLOR_S_1 = new Color(0.1911765f, 0.1911765f, 0.1911765f, 1f);
public static Color cCOLOR_S_2 = new Color(0, 0, 0, 1);

public static Color cCOLOR_A_0 	= new Color32(131, 074, 251, 255);
public static Color cCOLOR_A_1 = new Color(0.1911765f, 0.1911765f, 0.1911765f, 1f);
public static Color cCOLOR_A_2 = new Color(0, 0, 0, 1);

public static Color cCOLOR_B_0 	= new Color32(076, 163, 065, 255);
public static Color cCOLOR_B_1 = new Color(0.1911765f, 0.1911765f, 0.1911765f, 1f);
public static Color cCOLOR_B_2 = new Color(0f, 0f, 0f, 1);

public static Color cCOLOR_D_0	 = new Color32(076, 233, 055, 255);
public static Color cCOLOR_D_1 = new Color(0.1911765f, 0.1911765f, 0.1911765f, 1f);
public static Color cCOLOR_D_2 = new Color(0, 0, 0, 1);

public static Color cCOLOR_E_0 	= new Color32(143, 091, 141, 255);
public static Color cCOLOR_E_1 = new Color(0.027f, 0.014f, 0.029f, 1f);
public static Color cCOLOR_E_2 = new Color(0f, 0f, 0f, 1);

public static Color cCOLOR_F_0	= new Color32(169, 173, 248, 255);
public static Color cCOLOR_F_1 = new Color(0.119f, 0.062f, 0.264f, 1f);
public static Color cCOLOR_F_2 = new Color(0f, 0f, 0f, 1);

/// <summary>
/// pA is the main step color and pB the emission color. The table has three entries, so color
/// indices run from 0 to 2.
/// </summary>
public static readonly ColorMat[] cSTEPS_COLOR = new ColorMat[]
{
new ColorMat(ref cCOLOR_S_0, ref cCOLOR_S_1, ref cCOLOR_S_2),
new ColorMat(ref cCOLOR_A_0, ref cCOLOR_A_1, ref cCOLOR_A_2),
new ColorMat(ref cCOLOR_B_0, ref cCOLOR_B_1, ref cCOLOR_B_2)
};

public static readonly string[] cCOLOR_NAME = new string[]
{
    "matColorA",
    "matColorB",
    "matColorC",
    "matColorD",
    "matColorE",
    "matColorF"
};
	//Local
	private 		clEnemyFactory 				enemyFactory;
	private 		clJumper  						jumper;
  	private 		clEnemyDispenser 			enemyDispenser;

	public  const int 					STEPS_COUNT = 30;

	private float 			elapsedTime;

  private 	bool 			firstRun;

	public  Material 				   stepsDefaultMaterial;
  	public  Material 				   stepsTranspDefaultMaterial;

  	/// <summary>
  	/// 0 means idle, 1 means pick a new color and 2 means blending. EvaluateColorCycle sets it to
  	/// 1.
  	/// </summary>
  	public  int   					   cycleColorState;
  	/// <summary>
  	/// Blend factor from the previous color (0) to the current color (1).
  	/// </summary>
  	public  float 					   colorCycleInterpolationValue;

  public int colorCycleCounter;

  public int coinPopCounter;
  /// <summary>
  /// Init sets this to 1.
  /// </summary>
  public int coinPopTarget;

	public  Material 				   matTransparent;
	public  Material 				   matOpaque;
	public  Material 				   [] matObstacleTransparent;
	public  Material 				   [] matObstacleOpaque;

  //2019
  public static int burstPowerupPopCounter = 0;
  /// <summary>
  /// These are static, so the counter and target carry across rounds; Init does not reset them.
  /// </summary>
  public static int burstPowerupPopTarget = cPOWERUP_BURST_BASE_FREQUENCY;

  public clBestScoreLocator bestScoreLocator;

	//DEBUG
	public  const float  			  cENEMY_DEATH_Z = -5;

	public 	bool 					DEBUG_AttachStep;
	public 	int 					DEBUG_TEST_STEP = -1;
	public 	int 					DEBUG_TEST_PATTERN = -1;

  //2019
  public static float structureRadius;
  /// <summary>
  /// Filled from the profile in Init.
  /// </summary>
  public static int currentBestScore = 0;
  /// <summary>
  /// Set by CalculateStructureCenter once the player is flagged to die, and read by the death
  /// camera.
  /// </summary>
  public static Vector3 structureMidPoint = Vector3.zero;
public static int obstacleVirtualScore = 0;

  void Start()
  {
    obstacleVirtualScore = 0;
  }

	#region Color
	////////////
	// 2020
	public void ProcessColorCycle()
	{
		

		// State 1 lasts one frame and picks a target color. State 2 blends for about half a second
		// and then returns to 0.
		switch (cycleColorState)
		{
		   case 0:
          break;

       case 1:
            previousStepsColorIndex = currentStepsColorIndex;

            // Caps the redraw loop at nine random draws. If every draw repeats the previous index,
            // the color stays the same for this cycle.
            int safety = 10;

            while (currentStepsColorIndex == previousStepsColorIndex)
            {
                safety--;
                if (safety <= 0)
                {
                    break;
                }
                // The int overload of Range excludes the upper bound, so the result is 0 to Length
                // - 1.
                currentStepsColorIndex = UnityEngine.Random.Range(0, cSTEPS_COLOR.Length);
            }

            colorCycleInterpolationValue = 0;
            cycleColorState++;
            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_TRANSITION);
            break;

         case 2:
            // At 60 fps the factor grows by about 0.033 per frame and reaches 1 after 30 frames.
            // It is clamped to 1 and the state ends on that same frame, so the exact target color
            // is still written below.
            colorCycleInterpolationValue += 2 * Time.deltaTime;
            if (colorCycleInterpolationValue >= 1)
            {
                colorCycleInterpolationValue = 1;
                cycleColorState = 0;
            }

            Color mainColor = new Color(Mathf.Lerp(cSTEPS_COLOR[previousStepsColorIndex].pA.r, cSTEPS_COLOR[currentStepsColorIndex].pA.r, colorCycleInterpolationValue),
                Mathf.Lerp(cSTEPS_COLOR[previousStepsColorIndex].pA.g, cSTEPS_COLOR[currentStepsColorIndex].pA.g, colorCycleInterpolationValue),
                Mathf.Lerp(cSTEPS_COLOR[previousStepsColorIndex].pA.b, cSTEPS_COLOR[currentStepsColorIndex].pA.b, colorCycleInterpolationValue),
                1);

            Color emisColor = new Color(Mathf.Lerp(cSTEPS_COLOR[previousStepsColorIndex].pB.r, cSTEPS_COLOR[currentStepsColorIndex].pB.r, colorCycleInterpolationValue),
                Mathf.Lerp(cSTEPS_COLOR[previousStepsColorIndex].pB.g, cSTEPS_COLOR[currentStepsColorIndex].pB.g, colorCycleInterpolationValue),
                Mathf.Lerp(cSTEPS_COLOR[previousStepsColorIndex].pB.b, cSTEPS_COLOR[currentStepsColorIndex].pB.b, colorCycleInterpolationValue),
                1);

            stepsDefaultMaterial.color = mainColor;

            // The transparent material gets the same hue but a fixed alpha of 0.2.
            stepsTranspDefaultMaterial.color = new Color(mainColor.r, mainColor.g, mainColor.b, cSTEPS_TRANSPARENT_ALPHA);

            // Both step materials share one emission color.
            stepsDefaultMaterial.SetColor("_EmissionColor", emisColor);
            stepsTranspDefaultMaterial.SetColor("_EmissionColor", emisColor);
            break;
		}
	}


	public void SetStepsDefaultColor()
	{
        pColor = enColors.A;

        // Checks run in order, so later flags override earlier ones. With Green and Blue both set,
        // index ends at 0 because Blue is checked after Green. With no flag set, index stays 0.
        int index = 0;

        if (clEngine.MOD_Sky_Red)
        {
            index = 1;
        }

        if (clEngine.MOD_Sky_Purple)
        {
            index = 1;
        }

        if (clEngine.MOD_Sky_Green)
        {
            index = 2;
        }

        if (clEngine.MOD_Sky_Blue)
        {
            index = 0;
        }

        if (clEngine.MOD_Sky_Yellow)
        {
            index = 0;
        }

         //2019
        if (clEngine.MOD_Sky_Pink)
        {
            index = 1;
		     }


        // Keeps ProcessColorCycle's starting point in sync, so the next transition blends away
        // from this color.
        currentStepsColorIndex = index;
        
        // The chained assignment gives both materials the opaque color; the next statement then
        // replaces the transparent material's alpha.
        stepsTranspDefaultMaterial.color = stepsDefaultMaterial.color = cSTEPS_COLOR[index].pA;

        stepsTranspDefaultMaterial.color = new Color(cSTEPS_COLOR[index].pA.r, 
                                            cSTEPS_COLOR[index].pA.g, 
                                            cSTEPS_COLOR[index].pA.b, 
                                            cSTEPS_TRANSPARENT_ALPHA);


        stepsDefaultMaterial.SetColor("_EmissionColor", cSTEPS_COLOR[index].pB);
        stepsTranspDefaultMaterial.SetColor("_EmissionColor", cSTEPS_COLOR[index].pB);
    }

	public void EvaluateColorCycle()
	{
		bool setColor = false;

		colorCycleCounter++;
		// With a count of 6, a transition starts on calls 6, 12 and so on; resetting the counter
		// keeps it small. Modulo 1 makes every call trigger.
		if ((colorCycleCounter % (clEngine.MOD_FastColorCycle ? 1 : cCOLOR_CYCLE_COUNT)) == 0)
		{
			colorCycleCounter = 0;

			setColor = true;
		}

		if (setColor == true)
		{
			// Only requests a transition, which ProcessColorCycle carries out on the next frame.
			// Setting 1 during a state-2 blend starts a new pick, and the previous index jumps to
			// the current target.
			cycleColorState = 1;
		}
	}

	//////////////
	#endregion

	private void GenerateLadder()
	{
		// Step 0 always uses prefab 0 unless DEBUG_TEST_STEP overrides it, and it starts at its
		// default position. All other steps start hidden until they are attached.
		stepsArray = new clStep[STEPS_COUNT];

		for( int i = 0; i < STEPS_COUNT; i++)
		{
			int prefabIndex = (i == 0) ?  0 : UnityEngine.Random.Range(0, stepsPrefab.Length);

			if ( DEBUG_TEST_STEP != -1)
			{
				prefabIndex = DEBUG_TEST_STEP;
			}

			GameObject stepObj = Instantiate<GameObject>(stepsPrefab[prefabIndex]);
			stepObj.name = "Step " + i;
			// Parenting to the maestro means that moving or rotating the maestro, as the death
			// camera does, carries every step along.
			stepObj.transform.parent = transform;

			clStep  step  = stepObj.GetComponent<clStep>();

			if( step != null)
			{
				stepsArray[i] = step;
				stepsArray[i].maestro = this;

				stepsArray[i].id = i;
				stepsArray[i].currentState = clStep.eStepState.IDLE;
				stepsArray[i].activeFaceIndex = 0;

				if ( i == 0)
				{
					stepsArray[i].SetAtDefaultPosition();
				}
				else
				{
					stepsArray[i].SetAtHiddenPosition();
				}
			}
			else
			{
				// Stops building here, so the remaining slots stay null.
				Debug.Log("ERROR: Unable to step at index: " + i);
				break;
			}
		}
	}

	public void Init()
	{
		// Color state is reset before SetStepsDefaultColor, and references are fetched before
		// Process uses them. The state is set to STATE_INIT last, so the next Process attaches
		// step 1.
		colorCycleCounter = 0;
		cycleColorState = 0;
		currentStepsColorIndex = 0;

		SetStepsDefaultColor();

    	enemyFactory 	 		= clGameRefs.pEngine.pScript.enemyFactory;
		jumper 			 		= clGameRefs.pEngine.pScript.jumper;
		enemyDispenser 	 		= clGameRefs.pEngine.pScript.enemyDispenser;

		firstRun = true;

		GenerateLadder();

		currentStepID = 0;
		nextStepID = 1;
		playerStepID = -1;

		coinPopTarget = 1;
    	coinPopCounter = 0;

  		currentBestScore = clGameRefs.pProfileManager.mGetBestScore();

		currentState = STATE_INIT;
	}

	public void Finish()
	{
		MakeAllStepsOpaque();


		// Clears each step's back-reference, so it expects a fully built stepsArray.
		for( int i = 0; i < STEPS_COUNT; i++)
		{
			stepsArray[i].maestro = null;
		}

	}

	public void EvaluateCoinPopAtStep(int stepID, int coinSlotID)
	{
		// Called by clPatternData after a step's obstacles are generated. With coinPopTarget 1,
		// every non-tutorial call spawns a coin. In tutorial mode the counter does not move, so no
		// coin appears once it has been reset to 0.
		if (!clEngine.tutorialModeActive)
		{
      		coinPopCounter++;
		}

		if (coinPopCounter >= coinPopTarget)
		{
			coinPopCounter = 0;

			int enemyID = enemyDispenser.SpawnEnemy(clEnemyFactory.cENEMY_COIN);

			// SpawnEnemy returns -1 when nothing is available. The counter has already been reset,
			// so the next spawn needs a full count again.
			if (enemyID == -1)
			{
				Debug.Log("Not enough coins on cache?");
				return;
			}

			enemyFactory.enemyArray[enemyID].StartEnemy( stepID,  coinSlotID);
		}
	}

  	public void EvaluateBurstPowerupAtStep(int stepID, int methodID)
  	{
   		if (!clEngine.tutorialModeActive)
		{
			burstPowerupPopCounter++;
		}
    
		if (burstPowerupPopCounter >= burstPowerupPopTarget)
		{
			burstPowerupPopCounter = 0;
			// Range(0, 10) yields 0 to 9, so the next target is 5 to 14 calls away.
			burstPowerupPopTarget = cPOWERUP_BURST_BASE_FREQUENCY + UnityEngine.Random.Range(0, 10);
      
			int enemyID = enemyDispenser.SpawnEnemy(clEnemyFactory.cENEMY_A);

			if (enemyID == -1)
			{
				Debug.Log("Not enough cENEMY_A on cache?");
				return;
			}

			enemyFactory.enemyArray[enemyID].StartEnemy(stepID, methodID);
		}
	}

	public void AttachNextStep()
	{
	    // Advances the ring by one: the following step attaches to the current one, the old step
	    // turns opaque, and the IDs shift so playerStepID becomes the old step. For example,
	    // current 29 attaches step 0 and becomes playerStepID.
	    int oldStepID = currentStepID;
	    int newStepID = currentStepID + 1;

	    if (newStepID > (STEPS_COUNT - 1))
	    {
	    	newStepID = 0;
	    }

	    stepsArray[newStepID].AttachToStepID(oldStepID);

	    stepsArray[oldStepID].SetOpaque();

	    nextStepID = newStepID;
	    playerStepID = oldStepID;
		currentStepID = newStepID;

		// The first attachments leave speed alone. After that, each attachment adds 0.01 to the
		// shared scroll factor until it reaches 4.
		if (oldStepID > 2)
		{
			if (clEngine.scrollFactor < 4f)
			{
				clEngine.scrollFactor += 0.01f;
			}
		}
	}

	public void NotifyPlayerStartedBridging()
	{
		// Every bridge counts toward the next color transition.
		EvaluateColorCycle();
	}

	public static void IncreaseScore()
	{
		// Static, so it can be called without a reference. Scoring stops once the jumper is
		// flagged to die. The X3 flag wins over X2; otherwise the player earns one shop point per
		// score.
		if (!clGameRefs.pEngine.pScript.jumper.willDie)
		{

			clGameData.pProperties.pScore++;

			clGameRefs.pHUD.pScript.mUpdateValues();


			if (clEngine.MOD_JumpPointsX3)
			{

				clGameRefs.pProfileManager.mAddShopJumpPoints(3);

			}
			else if (clEngine.MOD_JumpPointsX2)
			{
				//2019
				clGameRefs.pProfileManager.mAddShopJumpPoints(2);

			}
			else
			{
				//2019
				clGameRefs.pProfileManager.mAddShopJumpPoints(1);
			}

		}
	}

  public void Process()
	{
		/////////////////////////////////////////////////////////////
		ProcessColorCycle();
		/////////////////////////////////////////////////////////////
		switch (currentState)
		{
			// Runs on the first Process after Init. It attaches step 1 to step 0 and builds step
			// 0's obstacles, skipping the first two so the start is clear.
			case STATE_INIT:
				AttachNextStep();

				//2019
				stepsArray[0].HideAllObstacles();

				stepsArray[0].patternData.GenerateObstaclePath(true);
				stepsArray[0].SetAllObstaclesOpaque();
				stepsArray[0].wasAttached = true;
				stepsArray[0].terminatorMethod = clStep.cMETHOD_A;
				stepsArray[0].SetupTerminatorMesh();

			        stepsArray[0].SetupCurveColliders();//2019

				elapsedTime = 0;
				currentState = STATE_IDLE;
				break;

			case STATE_IDLE:

				if (DEBUG_AttachStep)
				{
					DEBUG_AttachStep = false;
					AttachNextStep();
				}

				// Hides the HUD, halts enemy spawns and starts the camera's death sequence.
				// CalculateStructureCenter has to run before SetupCamDeathState, because the
				// camera reads the radius and midpoint it sets.
				if (jumper.willDie)
				{
					clGameRefs.pHUD.pScript.mEnabled(false);

		  			//2019
					CalculateStructureCenter();

          			enemyDispenser.Halt();

         			clGameRefs.pMainCamera.pScript.SetupCamDeathState();

					currentState = STATE_WAIT_PLAYER_GONE;

				}

				break;

			case STATE_WAIT_PLAYER_GONE:
				// Waits until the jumper has fully reached DEAD.
				if (jumper.currentState == clJumper.ePlayerState.DEAD)
				{
					currentState = STATE_GAME_OVER;
				}
				break;

			case STATE_WAIT_ENEMIES_GONE:
				if (enemyDispenser.waveIsCleared)
				{
					currentState = STATE_GAME_OVER;
				}
				break;

			case STATE_GAME_OVER:
				//Idle
				break;

		}

		// Only attached steps, or steps still counting down a collider delay, get updated; the
		// rest stay idle.
		for (int i = 0; i<STEPS_COUNT; i++)
		{
			if (stepsArray[i].wasAttached || stepsArray[i].disabledCollidersWithDelayCounter != 0)
			{
				stepsArray[i].Process();
			}
		}
	}

	public void NotifyPlayerIsDeadAndGone()
	{
		currentState = STATE_GAME_OVER;
	}

	public void NotifyEnemyHasBeenKilled(int enemyID)
	{
		// Moves the killed enemy back under the factory object.
		enemyFactory.enemyArray[enemyID].gameObject.transform.parent = enemyFactory.gameObject.transform;
	}

	//////////////////
	// Misc
	//////////////////

	public void MakeAllStepsOpaque()
	{
		int 	stepArrayLength = stepsArray.Length;
		for (int i = 0; i < stepArrayLength; i ++)
		{
			// Only attached steps change; hidden ones are skipped.
			if (stepsArray[i].wasAttached)
			{
				stepsArray[i].SetOpaque();
			}
		}
	}

	public void MakeAllStepsThick()
	{
		int 	stepArrayLength = stepsArray.Length;
		for (int i = 0; i < stepArrayLength; i ++)
		{
				stepsArray[i].MakeThick();
		}
	}

	public void HideRecentObstacles()
	{
        //2019
        stepsArray[currentStepID].HideAllObstacles();
        // Hides obstacles on the three most recent steps. It needs playerStepID to be set, which
        // is true after the first Process.
        stepsArray[nextStepID].HideAllObstacles();

        stepsArray[playerStepID].HideAllObstacles();
	}

  public void CalculateStructureCenter()
  {

    int 	stepArrayLength = stepsArray.Length;

    // Bounds start at zero, so the box always includes the origin. For example, attached steps at
    // x = 2 and x = 6 give minX 0, maxX 6 and a mid x of 3.
    float minX = 0;
    float maxX = 0;

    float minY = 0;
    float maxY = 0;

    float minZ = 0;
    float maxZ = 0;


    for (int i = 0; i < stepArrayLength; i ++)
    {
      if (!stepsArray[i].wasAttached)
      {
      	continue;
      }

      Vector3 stepPos = stepsArray[i].transform.position;

      if (stepPos.x < minX)
      { minX = stepPos.x; }
      if (stepPos.x > maxX)
      { maxX = stepPos.x; }

      if (stepPos.y < minY)
      { minY = stepPos.y; }
      if (stepPos.y > maxY)
      { maxY = stepPos.y; }

      if (stepPos.z < minZ)
      { minZ = stepPos.z; }
      if (stepPos.z > maxZ)
      { maxZ = stepPos.z; }
    }


      Vector3 midPoint = new Vector3( (minX+maxX)/2,
                                            (minY+maxY)/2,
                                            (minZ+maxZ)/2);

    float minDistX = Mathf.Abs(minX - maxX);
    float minDistY = Mathf.Abs(minY - maxY);
    float minDistZ = Mathf.Abs(minZ - maxZ);

    float[] arrBounds = {minDistX, minDistY, minDistZ};

    // The radius is 1.5 times the largest extent, so extents of 6, 4 and 2 give 9.
    structureRadius = Mathf.Max(arrBounds);
    structureRadius *= 1.5f;
    structureMidPoint = midPoint;

  }
}
