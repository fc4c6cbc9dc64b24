/*
 * Each LateUpdate, after all Update calls have moved the target, places this object at the
 * target's world position plus a fixed world-space offset.
 */
using UnityEngine;

public class clFollowTransform : MonoBehaviour {

	public Transform targetTransform;
	public Vector3 	 offset;
	public Vector3   currentPosition;

	void Start () {
		currentPosition = new Vector3(targetTransform.position.x + offset.x, 
										targetTransform.position.y + offset.y, 
										 targetTransform.position.z + offset.z );
	}

	void LateUpdate () {
		currentPosition = new Vector3(targetTransform.position.x + offset.x, 
										targetTransform.position.y + offset.y, 
										 targetTransform.position.z + offset.z );
		transform.position = currentPosition;
	}

}
