using UnityEngine;

public class clMenuPlayer : MonoBehaviour
{
	public GameObject theMesh;

	void Start(){
		int theme = clGameRefs.pProfileManager.mGetShopIndex();
		theMesh.GetComponent<Renderer>().material = clThemeManager.GetInstance().playerMaterials[theme];
	}
}
