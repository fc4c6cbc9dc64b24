/*
 * Holds the obstacle and player materials and the per-type obstacle colour choices as a scene
 * singleton, and saves screenshots on demand. Awake stores the instance that GetInstance returns.
 * Obstacles call it from Start, after the scene's Awakes have run, to get their colour index, and
 * later use that index into obstacleOpaque to pick their opaque materials.
 */
using UnityEngine;
using System;

public class clThemeManager : MonoBehaviour {

    /// <summary>
    /// One selectable material list; obstacleOpaque holds one per colour index.
    /// </summary>
    [Serializable]
    public struct stMaterialSet3 {
        public Material[] matList;
    }

    public Material cameraQuadMaterial;

    public Material[] playerMaterials;
    public Material playerLockedMaterial;
    public Color[] playerExplosionColor;
    

    public static clThemeManager instance = null;
    
    public static int DEBUG_storeScreenshotID = 0; 
    public bool DEBUG_CaptureScreen = false;  
        
    public stMaterialSet3[] obstacleOpaque;
    
    public clStepObstacle.eColorIdx obsStaticColor;
    public clStepObstacle.eColorIdx obsStaticUpColor;
    public clStepObstacle.eColorIdx obsRotatorColor;
    public clStepObstacle.eColorIdx obsMachineUDColor;
    public clStepObstacle.eColorIdx obsMachineBFColor;
    public clStepObstacle.eColorIdx obsSpikesColor;
    public clStepObstacle.eColorIdx obsDropdeadColor;
    public clStepObstacle.eColorIdx obsScalerColor;

    void Awake() {
        instance = this; // declare singleton 
    }

    void Start() {

    }

    public static clThemeManager GetInstance() {
        return instance;
    }

    /// <summary>
    /// Saves a screenshot when the A key is released or the inspector flag is set. The flag is
    /// cleared so that one setting gives one capture.
    /// </summary>
    void Update() {
        // Capture screen
        if (Input.GetKeyUp("a") || DEBUG_CaptureScreen) {
            if (DEBUG_CaptureScreen) DEBUG_CaptureScreen = false;
            DEBUG_storeScreenshotID++;
            string path = Application.dataPath + "/screenshots/";
            // IDs below 10 get a leading zero: 7 gives screen_07 and 12 gives screen_12.
            string name = (DEBUG_storeScreenshotID<10) ? "screen_0" + DEBUG_storeScreenshotID : "screen_" + DEBUG_storeScreenshotID;
            // The second argument is the supersize factor, so the image is three times the screen
            // resolution in each dimension.
            Application.CaptureScreenshot(path + name +  ".png", 3);
        }        
    }

    public clStepObstacle.eColorIdx GetColorForObstacleType (clStepObstacle.eObstacleType ot) {
        switch (ot) {
            case clStepObstacle.eObstacleType.STATIC:
                return obsStaticColor;
            case clStepObstacle.eObstacleType.STATIC_UP:
                return obsStaticUpColor;
            case clStepObstacle.eObstacleType.ROTATOR:
                return obsRotatorColor;
            case clStepObstacle.eObstacleType.MACHINE_UPDOWN:
                return obsMachineUDColor;
            case clStepObstacle.eObstacleType.MACHINE_BACK_FORTH:
                return obsMachineBFColor;
            case clStepObstacle.eObstacleType.SPIKES:
                return obsSpikesColor;
            case clStepObstacle.eObstacleType.DROPDEAD:
                return obsDropdeadColor;
            case clStepObstacle.eObstacleType.SCALLER:
                return obsScalerColor;
        }
        // Types not listed fall back to the static obstacle colour.
        return obsStaticColor;
    }


}
