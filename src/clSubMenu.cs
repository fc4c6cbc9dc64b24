/*
 * Base class for the menu screens. It adds a shadow copied from the menu manager's prefab and
 * shifted 10 units along z, and it has empty virtual spring and observer hooks that each screen
 * overrides.
 */
using UnityEngine;

public class clSubMenu : MonoBehaviour
{

    public string pMenuName;
    public clFadeShadow pShadowInstance;

    public void AttachShadow()
    {

        GameObject shadwObj = Instantiate<GameObject>(clMenuManager.GetInstance().SubMenuShadowPrefab.gameObject);
        shadwObj.transform.position += new Vector3(0f, 0f, 10f);

        pShadowInstance = shadwObj.GetComponent<clFadeShadow>();
    }

    /// <summary>
    /// Only starts the fade; pShadowInstance keeps its reference.
    /// </summary>
    public void RemoveShadow()
    {
        if (pShadowInstance != null)
        {
            pShadowInstance.RequestfadeOut();
        }
    }

    public virtual void SpringInComponents()
    {

    }

    public virtual void SpringOutComponents()
    {

    }

    public virtual void RegisterObservers()
    {

    }

    public virtual void UnRegisterObservers()
    {

    }

}
