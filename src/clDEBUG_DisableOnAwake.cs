/*
 * Deactivates its own GameObject as soon as Unity wakes the component.
 */
using UnityEngine;

public class clDEBUG_DisableOnAwake : MonoBehaviour 
{
	void Awake ()
	{
		gameObject.SetActive(false);
	}	

}
