/*
 * Caches a GameObject together with its transform, mesh renderer, animation and a component of
 * type T, so callers can reach them later without repeated lookups. mAssign fills every field from
 * one object, and a component the object lacks is stored as null.
 */
using UnityEngine;
public class clGenericHolder <T> where T : MonoBehaviour
{
    ///////////////////////////////////////////////////////////////////////
    // all variables for populating a holder
    ///////////////////////////////////////////////////////////////////////
    public  GameObject          pObject;
    public  Transform           pTransform;
    public  MeshRenderer        pMeshRender;
    public  Animation           pAnimation;
    public  T                   pScript;

    public void mAssign(ref GameObject aGameObject)
    {
        ///////////////////////////////////////////////////////////////////////
        // get the stuff
        ///////////////////////////////////////////////////////////////////////
        pObject = aGameObject;
        pTransform = aGameObject.transform;
        pMeshRender = aGameObject.GetComponent<MeshRenderer>();
        pAnimation = aGameObject.GetComponent<Animation>();
        pScript = aGameObject.GetComponent<T>();        
    }
}
