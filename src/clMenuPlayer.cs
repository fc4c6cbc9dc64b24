/*
 * At start, gives the mesh the theme's player material picked by the profile's shop index.
 */
using UnityEngine;

public class clMenuPlayer : MonoBehaviour
{
	public GameObject theMesh;

	void Start(){
		theMesh.GetComponent<Renderer>().material = clThemeManager.GetInstance().playerMaterials[clGameRefs.pProfileManager.mGetShopIndex()];
	}
}
