/*
 * Spins an object continuously. Each frame sets an absolute rotation of start angles plus
 * rotationVector times Time.time, optionally in local space. It can also reverse direction at
 * random, chosen once in Start.
 */
using UnityEngine;

public class clRotateOverTime : MonoBehaviour {
	
	public Vector3 		rotationVector;
	public bool			randomDirection;
	public bool			local;

	private Vector3 	initialRotation;
	/// <summary>
	/// Set to plus or minus one only when randomDirection is on, and only read in that case.
	/// </summary>
	private float 		rotationDirection;
	
	void Start(){
		initialRotation = local ? transform.localEulerAngles : transform.eulerAngles;
		if (randomDirection == true){
			rotationDirection = (Random.Range(0,2) == 0) ? 1.0f : -1.0f;
		}
	}
	
	void Update ()
	{
		if (randomDirection == false){
			if (local == false){
				// The rotation is recomputed from elapsed game time rather than added to each
				// frame. For example, a vector of (0,0,90) gives the start angle plus 180 degrees
				// on z after two seconds.
				transform.rotation = Quaternion.Euler(initialRotation + rotationVector * Time.time);
			}else{
				transform.localRotation = Quaternion.Euler(initialRotation + rotationVector * Time.time);
			}			
		}else{
			if (local == false){
				transform.rotation = Quaternion.Euler(initialRotation + rotationVector * Time.time * rotationDirection);
			}else{
				transform.localRotation = Quaternion.Euler(initialRotation + rotationVector * Time.time * rotationDirection);
			}
		}
	}
}
