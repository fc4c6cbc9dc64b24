/*
 * Manages one track segment: a platform plus several alternative end pieces (methods), of which
 * only terminatorMethod's piece is shown and collidable. Start measures the platform, hides all
 * end pieces, enables colliders and instantiates an obstacle pattern. AttachToStepID then places
 * the step on another step's chosen end, picks its own terminator, resets obstacles and makes it
 * opaque. The owner must call Process every frame to run the collider countdown for unattached
 * steps, the one-second temporary hide, the thickening animation and delayed transparency.
 */
using UnityEngine;

public class clStep : MonoBehaviour {
    //
    // DATA STRUCT
    //
    [System.Serializable]
    public struct stMethod {
        public GameObject   root;
        public Transform    endAttachPoint;
        public Transform    endAttachDirForward;
        public Transform    endAttachDirUp;
    }

    public enum eStepType {
        LONG = 0,
        SHORT = 1,
    }

    //
    // CONSTANTS
    //
    public const int cMETHOD_A = 0;
    public const int cMETHOD_B = 1;
    public const int cMETHOD_C = 2;
    public const int cMETHOD_D = 3;

    //
    // PUBLIC ATTRIBUTES
    //
    public eStepType        stepType;
    public clMaestro        maestro;
    public int              id;
    public GameObject       startAttachPoint;

    public GameObject       centerAttachPoint;

    public GameObject[]     endAttachPoints;

    public stMethod[]       methods;
    /// <summary>
    /// Index of the end piece in use; it is applied to methods, methodsMR, methodColliders and
    /// specialNodes alike, so these arrays must line up by index.
    /// </summary>
    public int              terminatorMethod;
    public GameObject       obstaclePivot;
    public clPatternData    patternData;
    public float            thickFactor = 1.0f;

    public GameObject[]     patternPrefabs;
    public clStepObstacle[] obstacleArray;

    public GameObject       activeFaceIndicator;

    // platform render
    public MeshRenderer     platformMR;
    public MeshRenderer[]   methodsMR;

    // colliders
    public MeshCollider       platformCollider;
    public MeshCollider[]     methodColliders;
    public BoxCollider        bridgeTriggerCollider;

    // special nodes
    public UnityEngine.Transform[]    specialNodes;

    //
    // INTERNAL ATTRIBUTES
    //
    public int              activeFaceIndex;
    public eStepState       currentState;
    public float            currentInterpolationValue;
    /// <summary>
    /// Frames left before a step that was never attached turns off its colliders; zero means no
    /// shutdown is pending.
    /// </summary>
    public int              disabledCollidersWithDelayCounter;
    public bool             wasAttached;
    public float            platformLength;
    public static int       sameMethodCount = 0;
    public static int       lastMethod = -1;

    public bool    temporaryHideFlag;
    public float   temporaryHideElapsedTime;
    public bool    makeThickFlag;

    public bool    delayedTransparencyFlag;
    public float   delayedTransparencyElapsedTime;

    public bool     bridgeTriggerActivated;

    /// <summary>
    /// Shared by all steps, so successive long steps and successive short steps each take turns
    /// through the pattern prefabs.
    /// </summary>
    public static int   stepLongPatternCursor = 0;
    public static int   stepShortPatternCursor = 0;

    //
    // STATES
    //
    public enum eStepState
    {
        IDLE = 0,
        DEAD = 333,
    }

    void Start () {
        // get platform length for player placements
        platformLength = platformMR.gameObject.transform.localScale.z;

        // setup initial values
        currentInterpolationValue = 0.0f;
        wasAttached = false;

        // hide all steps
        for (int i = 0; i < methodsMR.Length; i++)
        {
            methodsMR[i].enabled = false;
        }

        // reset for delayed disables
        platformCollider.enabled = true;
        bridgeTriggerCollider.enabled = true;
        // The loop bound is methodsMR's length but it indexes methodColliders, so both arrays need
        // the same length.
        for (int i = 0; i < methodsMR.Length; i++)
        {
            methodColliders[i].enabled = true;
        }
        // Unless AttachToStepID runs first, every curve collider is disabled on the third Process
        // call, so colliders exist only for the first frames.
        disabledCollidersWithDelayCounter = 3;

        //
        // setup obstacle
        //
        LoadObstaclePattern();
    }

    public void Process ()  {
        switch (currentState)
        {
            case eStepState.IDLE:
                break;

            case eStepState.DEAD:
                break;
        }

        // check if colliders must be disabled
        if (disabledCollidersWithDelayCounter > 0)
        {
            // An attached step cancels the countdown and keeps its colliders; the platform
            // renderer is hidden on every countdown frame otherwise.
            if (wasAttached)
            {
                // kill this, since we're connected to another follower
                disabledCollidersWithDelayCounter = 0;
            }
            else
            {
                disabledCollidersWithDelayCounter--;
                if (disabledCollidersWithDelayCounter == 0)
                {
                    DisableAllCurveColliders();
                }

                platformMR.enabled = false;
            }
        }

        // check if temp hiding necessary
        if (temporaryHideFlag)
        { 
            temporaryHideElapsedTime += Time.deltaTime;
            // After just over one second of frame time, the platform and the current end piece
            // reappear; obstacles hidden by TemporaryHide stay hidden.
            if (temporaryHideElapsedTime > 1.0f)
            {
                temporaryHideFlag = false;

                platformMR.enabled = true;
                methodsMR[terminatorMethod].enabled = true;
            }
        }

        // thicken platform
        if (makeThickFlag)
        {
            // Grows the cross-section at 2 per second up to 2, keeping the z scale (the length);
            // starting from 1.0 this takes half a second.
            thickFactor += (2.0f * Time.deltaTime);
            if (thickFactor >= 2.0f)
            {
                thickFactor = 2.0f;
                makeThickFlag = false;
            }

            platformMR.gameObject.transform.localScale = new Vector3(thickFactor, thickFactor, platformMR.gameObject.transform.localScale.z);
            methodsMR[terminatorMethod].gameObject.transform.localScale = new Vector3(thickFactor, thickFactor, methodsMR[terminatorMethod].gameObject.transform.localScale.z);
        }

        // delayed transparency
        if (delayedTransparencyFlag)
        {
            // When the delay runs out, this makes the step transparent at once, which also
            // disables colliders and marks obstacles for disable.
            delayedTransparencyElapsedTime -= Time.deltaTime;
            if (delayedTransparencyElapsedTime <= 0.0f)
            {
                delayedTransparencyFlag = false;
                SetTransparent();
            }
        }

    }

    /// <summary>
    /// Wraps by only one turn, so only inputs from -4 to 7 map into 0 to 3: -1 becomes 3 and 5
    /// becomes 1, but -5 gives -1.
    /// </summary>
    public int WrapFaceIndex (int v)
    {
        if (v < 0)
        {
            v = 4 + v;
        }

        if (v > 3)
        {
            v = v - 4;
        }

        return v;
    }

    /// <summary>
    /// theID indexes maestro.stepsArray, and that step's terminatorMethod chooses which end this
    /// step is placed on. Step id 1 then always ends in method A; other steps pick A to D
    /// uniformly, since integer Random.Range excludes its upper bound.
    /// </summary>
    public void AttachToStepID(int theID)
    {
        clStep stepToAttach = maestro.stepsArray[theID];

        int attachIndex = stepToAttach.terminatorMethod;

        transform.position = stepToAttach.methods[attachIndex].endAttachPoint.position;

        // Forward and up come from two helper transforms' offsets from the end point, so this step
        // takes the full orientation of the previous end.
        transform.rotation = Quaternion.LookRotation(stepToAttach.methods[attachIndex].endAttachDirForward.position - stepToAttach.methods[attachIndex].endAttachPoint.position, stepToAttach.methods[attachIndex].endAttachDirUp.position - stepToAttach.methods[attachIndex].endAttachPoint.position);

        // setup terminators
        activeFaceIndex = 0;
        activeFaceIndicator.transform.position = endAttachPoints[activeFaceIndex].transform.position;
        activeFaceIndicator.transform.Translate(0, 0, -10.0f, Space.Self);  // so it fits inside player face when rotated by step

        // pick terminator for next attach
        terminatorMethod = id == 1 ? cMETHOD_A : Random.Range(cMETHOD_A, cMETHOD_D + 1);

        // setup terminator mesh
        SetupTerminatorMesh();

        // setup curve colliders
        SetupCurveColliders();

        // reset obstacles
        HideAllObstacles();
        SetAllObstaclesOpaque();

        // activate obstacles
        patternData.GenerateObstaclePath(false);

        // setup special nodes
        if (specialNodes[terminatorMethod] != null)
        {
            // Only end pieces that have a special node ask the maestro to evaluate a burst powerup
            // for this step and method.
            clGameRefs.pEngine.pScript.maestro.EvaluateBurstPowerupAtStep(id, terminatorMethod);
        }

        bridgeTriggerActivated = false;

        platformMR.enabled = true;
        SetOpaque();
        wasAttached = true;
    }
    /// <summary>
    /// Activates the root and renderer of the terminator method and deactivates all others, so it
    /// must run after terminatorMethod changes.
    /// </summary>
    public void SetupTerminatorMesh ()
    {
        int i;

        for (i = 0; i < methods.Length; i++)
        {
            if (i == terminatorMethod)
            {
                methods[i].root.SetActive(true);
                methodsMR[i].enabled = true;
            }
            else
            {
                methods[i].root.SetActive(false);
                methodsMR[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// Enables only the current end piece's collider, leaves other pieces' colliders as they were,
    /// and cancels the countdown.
    /// </summary>
    public void SetupCurveColliders() 
    {
        disabledCollidersWithDelayCounter = 0;

        bridgeTriggerCollider.enabled = true;
        platformCollider.enabled = true;

        methodColliders[terminatorMethod].enabled = true;
    }

    public void SetAtDefaultPosition() {
        transform.position = Vector3.zero;
    }

    public void SetAtHiddenPosition() {
        transform.position = new Vector3(-5000.0f, -5000.0f, -5000.0f);
    }

    public void SetOpaque() {
        platformMR.material = maestro.matOpaque;
        methodsMR[terminatorMethod].material = maestro.matOpaque;
    }

    /// <summary>
    /// Only a delay of exactly zero applies at once; any other value, negative included, is applied
    /// by Process on its next call.
    /// </summary>
    public void SetTransparent(float delay = 0.0f) {
        if (delay == 0.0f)
        {
            // Without a maestro the materials stay unchanged, but colliders and obstacles are
            // still switched off.
            if (maestro)
            {
                platformMR.material = maestro.matTransparent;
                methodsMR[terminatorMethod].material = maestro.matTransparent;
            }
            DisableAllCurveColliders();
            MarkAllObstaclesForDisable();
        }
        else
        {
            delayedTransparencyElapsedTime = delay;
            delayedTransparencyFlag = true;
        }
    }

    public void TemporaryHide()
    {
        platformMR.enabled = false;
        methodsMR[terminatorMethod].enabled = false;

        // hide all obstacles
        HideAllObstacles();

        temporaryHideFlag = true;
        temporaryHideElapsedTime = 0.0f;
    }

    public void DisableAllCurveColliders() {
        bridgeTriggerCollider.enabled = false;
        platformCollider.enabled = false;

        for (int i = 0; i < methodColliders.Length; i++) {
            methodColliders[i].enabled = false;
        }
    }

    public void MakeThick() {
        makeThickFlag = true;
        // The animation starts from the platform's current x scale, so a platform already at 2
        // stops on the next Process.
        thickFactor = platformMR.gameObject.transform.localScale.x;
    }

    public void LoadObstaclePattern()
    {
        int patternIndex = 0;

        // Step 0 always gets the first prefab and moves neither cursor.
        if (id == 0)
        {
            patternIndex = 0;
        }
        else if (stepType == eStepType.LONG)
        {
            // The cursor advances before use. With four prefabs and a cursor at 0, successive long
            // steps take patterns 1, 2, 3, 0, 1.
            stepLongPatternCursor += 1;
            if (stepLongPatternCursor >= patternPrefabs.Length)
            {
                stepLongPatternCursor = 0;
            }

            patternIndex = stepLongPatternCursor;
        }
        else
        {
            if (stepType == eStepType.SHORT)
            {
                stepShortPatternCursor += 1;
                if (stepShortPatternCursor >= patternPrefabs.Length)
                {
                    stepShortPatternCursor = 0;
                }

                patternIndex = stepShortPatternCursor;
            }
            else
            {
                patternIndex = Random.Range(0, patternPrefabs.Length);
            }
        }

        //
        // For debugging purposes, override this for a single pattern so we can track it easier
        //
        if (maestro.DEBUG_TEST_PATTERN != -1)
        {
            // Any value other than -1 overrides the choice for every step, including step 0, after
            // the cursors have already moved.
            patternIndex = maestro.DEBUG_TEST_PATTERN;
        }

        //
        // Create it
        //
        GameObject thePattern = Instantiate(patternPrefabs[patternIndex], this.transform, false);
        if (!thePattern)
        { 
            Debug.Log ("ERROR: Unable to instantiate step pattern at step : " + gameObject.name + " with pattern idx: " + patternIndex);
        }

        obstaclePivot = thePattern;
        patternData = thePattern.GetComponent<clPatternData>();
        if (!patternData)
        { 
            Debug.Log ("ERROR: Unable to extract pattern data from pattern index: " + patternIndex + " at step :" + gameObject.name);
        }
        patternData.stepID = id;

        // Each obstacle is tagged with this step's id and its index in the pattern's obstacle
        // list.
        obstacleArray = new clStepObstacle[patternData.obstacles.Length];
        for (int i = 0; i < patternData.obstacles.Length; i++)
        {
            obstacleArray[i] = patternData.obstacles[i];
            obstacleArray[i].stepID = id;
            obstacleArray[i].obstacleID = i; 
        }
    }

    /// <summary>
    /// These helpers forward one call to every obstacle in the current pattern, so
    /// LoadObstaclePattern must have run first.
    /// </summary>
    public void MarkAllObstaclesForDisable()
    {
        for (int i = 0; i < obstacleArray.Length; i++)
        {
            obstacleArray[i].MarkForDisable();
        }
    }

    public void SetAllObstaclesTransparent()
    {
        for (int i = 0; i < obstacleArray.Length; i++)
        {
            obstacleArray[i].SetTransparent();
        }
    }

    public void SetAllObstaclesOpaque()
    {
        for (int i = 0; i < obstacleArray.Length; i++)
        {
            obstacleArray[i].SetOpaque();
        }
    }

    public void HideAllObstacles()
    {
        for (int i = 0; i < obstacleArray.Length; i++)
        {
            obstacleArray[i].Hide();
        }
    }
}
