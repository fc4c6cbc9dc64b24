/*
 * Base class for obstacles placed on steps. Concrete types supply hiding, growing, opacity,
 * disabling, exploding and the best-score locator. Shared fields carry the owning step and index,
 * scoring state and the collider-disable countdown. Two shared helpers spawn a particle prefab
 * from Resources and play the explosion sound.
 */
using UnityEngine;

public abstract class clStepObstacle : MonoBehaviour {
    //
    // PUBLIC ATTRIBUTES
    //
    public enum eObstacleType {
        STATIC = 0,
        ROTATOR = 1,
        MACHINE_UPDOWN = 2,
        MACHINE_BACK_FORTH = 3,
        SPIKES = 4,
        DROPDEAD = 5,
        SCALLER = 6,
        STATIC_UP = 7,
    }

    public enum eColorIdx
    {
        COLOR_A = 0,
        COLOR_B,
        COLOR_C,
        COLOR_D,
        COLOR_E,
        COLOR_F,
        COLOR_G,
        COLOR_H,
        COLOR_I,
        COLOR_J,
        COLOR_K,
        COLOR_L,
        COLOR_M,
        COLOR_N,
        COLOR_O,
        COLOR_P,
        COLOR_Q,
        COLOR_R,
        COLOR_S,
        COLOR_T,
        COLOR_U,
    }


    //
    // PUBLIC ATTRIBUTES
    //
    public eObstacleType    obstacleType;
    public eColorIdx        colorIndex;

    // internal attributes
    public bool         markedForGrow;
    public bool         markedForDisable;

    public int          obstacleID;
    public int          stepID;
    public bool         hasGivenScore;
    public float        smallestDistanceToPlayer;

    public int          delayedColliderDisableCounter;

    //
    // FUNCTIONS
    //
    public abstract void    Hide();
    public abstract void    MarkForGrow();
    public abstract void    SetOpaque();
    public abstract void    SetTransparent();
    public abstract void    MarkForDisable();
    public abstract void    Explode();

    public abstract void    SetupDelayedColliderDisable();

	public abstract void	PlaceBestScoreLocator();

    public static void mFireParticle(string aParticle, Vector3 aPosition, Quaternion aRotation)
    {
        // An empty name spawns nothing; otherwise the prefab is loaded from Resources at
        // Particles/PAR_ plus the name.
        if (aParticle.Length > 0)
        {
            string vFolder = "Particles/PAR_";
            string vOpenFrom = vFolder + aParticle;

            // Each call instantiates a new unparented copy, and this method never destroys it.
            GameObject vParticle = Instantiate(Resources.Load(vOpenFrom)) as GameObject;
            if (vParticle != null)
            {
                vParticle.transform.position = aPosition;
                vParticle.transform.rotation = aRotation;
            }
        }
    }

    public void PlayExplosionSound()
    {
        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_OBSTACLE_EXPLODES_1);
    }
}
