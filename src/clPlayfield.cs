/*
 * Owns the two parent transforms that hold spawned balls and particles. mGetParentFolder maps a
 * clGameDefs element type to its folder, mReset destroys every child of both folders, and mEnabled
 * toggles the whole playfield object, which relies on Awake having cached its transform first.
 */
using UnityEngine;

public class clPlayfield : MonoBehaviour {
    // references
    private Transform pTransform;
    // parent transform folders
    [System.Serializable]
    public class clTransform {
        public Transform pBalls;
        public Transform pParticles;
    }
    public clTransform pFolder;

    public void mEnabled(bool aEnabled) {
        pTransform.gameObject.SetActive(aEnabled);
    }

    public void mReset() {
        foreach (Transform vChild in pFolder.pBalls.transform) {
            Destroy(vChild.gameObject);
        }
        foreach (Transform vChild in pFolder.pParticles.transform) {
            Destroy(vChild.gameObject);
        }
    }

    public Transform mGetParentFolder(int aType) {
        // evaluate game object type
        switch (aType) {
            // balls
            case clGameDefs.cGAME_ELEMENT_BALL:
                return pFolder.pBalls;

            // particles
            case clGameDefs.cGAME_ELEMENT_PARTICLE:
                return pFolder.pParticles;

            // return none
            default:
                // Any other element type gets no folder, so callers receive null.
                return null;
        }
    }

    void Awake() {
        pTransform = base.transform;
    }
}
