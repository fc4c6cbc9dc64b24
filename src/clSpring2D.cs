/*
 * An underdamped 2D spring: the moving point p1 is pulled to the target point and overshoots a little before it settles.
 */
using UnityEngine;

public class clSpring2D : MonoBehaviour {
	public float stiffness = 300f;
	public float damping = 20f;
	public float radius = 0.3f;

	public Vector2 p1;

	private Vector2 pTarget;
	private Vector2 pVelocity;
	private bool pIdle = true;

	private const float cSETTLE_DISTANCE = 0.002f;
	private const float cSETTLE_SPEED = 0.02f;
	private const float cMAX_STEP = 0.05f;

	public void SetP0(Vector2 aTarget) {
		pTarget = aTarget;
		pIdle = false;
	}

	/// <summary>
	/// Moving p1 directly also clears its velocity.
	/// </summary>
	public void SetP1(Vector2 aPoint) {
		p1 = aPoint;
		pVelocity = Vector2.zero;
		pIdle = false;
	}

	public void Process() {
		float lDeltaTime = Time.deltaTime;
		// A paused game still animates, at a fixed 0.016 s step. Any step is capped at 0.05 s so
		// that one long frame cannot make a huge jump.
		if (Time.timeScale == 0) {
			lDeltaTime = 0.016f;
		}
		lDeltaTime = Mathf.Min(lDeltaTime, cMAX_STEP);

		// Velocity is updated before position (semi-implicit Euler). With the defaults the damping
		// ratio is 20 / (2·√300) ≈ 0.58, below 1, hence the overshoot.
		Vector2 lAcceleration = (pTarget - p1) * stiffness - pVelocity * damping;
		pVelocity += lAcceleration * lDeltaTime;
		p1 += pVelocity * lDeltaTime;

		if ((pTarget - p1).magnitude < cSETTLE_DISTANCE && pVelocity.magnitude < cSETTLE_SPEED) {
			p1 = pTarget;
			pVelocity = Vector2.zero;
			pIdle = true;
		}
	}

	public bool IsIdle() {
		return pIdle;
	}

	public bool IsInsideNearRadius() {
		return (pTarget - p1).magnitude <= radius;
	}
}
