/*
 * Shifts the object once at start, in world space, by the offset for each device flag clMenuCamera
 * sets.
 */
using UnityEngine;

public class clMenuOffsetComponent : MonoBehaviour
{
	[Header("Device offsets")]
	public Vector3 iPhoneX;
	public Vector3 galaxyS8Plus;

	void Start(){
		if(clMenuCamera.isIphoneX)
			transform.Translate(iPhoneX, Space.World);

		if(clMenuCamera.isGalaxyS8Plus)
			transform.Translate(galaxyS8Plus ,Space.World);
	}
}
