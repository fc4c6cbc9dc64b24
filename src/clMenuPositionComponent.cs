/*
 * Moves a menu element between showingPosition and hiddenPosition through the required clSpring2D,
 * writing the spring's p1 into localPosition each frame while it is active. When useWorldPosition
 * is set, the x of both targets is scaled by the camera aspect over clGameDefs.cASPECT_RATIO, and
 * y is used as is. Snap methods jump at once by setting both spring points. Spring methods set
 * only p0 and can wait a delay before Process runs. Awake needs clMenuManager's instance unless
 * useGameCamera is set.
 */
using UnityEngine;

[RequireComponent(typeof(clSpring2D))]

public class clMenuPositionComponent : MonoBehaviour
{
	//Config
	public bool useGameCamera;
	public bool useWorldPosition;
	/// <summary>
	/// Chooses the end the element starts at in Awake.
	/// </summary>
	public bool isHidding;

	public Vector3 showingPosition;
	public Vector3 hiddenPosition;

	/// <summary>
	/// Unscaled x of each target. y and z are read from the Vector3 fields directly.
	/// </summary>
	private float pOriginalShowingOffset;
	private float pOriginalHiddingOffset;

	private Vector2 pWorkingShowingPosition;
	private Vector2 pWorkingHiddenPosition;

	//Runtime
	private Camera pCamera;
	private bool processingSpring;
	private clSpring2D springComponent;
	public bool debugShow;
	public bool debugHide;
	public bool showSceneViewGizmos = true;
	/// <summary>
	/// Seconds left before a Spring call starts moving. Update returns early while it is positive.
	/// </summary>
	private float springDelay;
	
// Use this for initialization
	void Awake ()
	{
		if(useGameCamera == false){
			pCamera = clMenuManager.GetInstance().pMenuCameraObject;
		}
		else {
			pCamera = Camera.main;
		}
		
		if(pCamera == null){
			Debug.Log("ERROR: No menu Camera Found!");
		}
		else {
			RecalculateOriginalPositions();
		}

		UpdateWorkingTimePositionVariables();
		
		processingSpring = false;
		
		springComponent = this.GetComponent<clSpring2D>();
		if(springComponent == null){
			Debug.Log("ERROR: No spring component attached!");
		}
		
		// The chosen end is placed directly, then snapped so the spring agrees with the transform.
		if(isHidding == false){
			if(useWorldPosition)
				this.transform.localPosition = new Vector3(pWorkingShowingPosition.x, pWorkingShowingPosition.y, showingPosition.z);
			else
				this.transform.localPosition = new Vector3(pWorkingShowingPosition.x, pWorkingShowingPosition.y, showingPosition.z);
			SnapToShowingPosition();
		}
		else{
			if(useWorldPosition)
				this.transform.localPosition = new Vector3(pWorkingHiddenPosition.x, pWorkingHiddenPosition.y, hiddenPosition.z);
			else
				this.transform.localPosition = new Vector3(pWorkingHiddenPosition.x, pWorkingHiddenPosition.y, hiddenPosition.z);
			SnapToHiddenPosition();
		}
	}

	void RecalculateOriginalPositions(){
		pOriginalShowingOffset = showingPosition.x;
		pOriginalHiddingOffset = hiddenPosition.x;
	}
	
	void UpdateWorkingTimePositionVariables(){
		if(useWorldPosition){
			// Example: a camera aspect half of cASPECT_RATIO halves the offset, so an x of 2
			// becomes 1.
			float showingPositionOffset = pOriginalShowingOffset * pCamera.aspect / clGameDefs.cASPECT_RATIO;
			pWorkingShowingPosition = new Vector2(showingPositionOffset, showingPosition.y);
		
			float hiddenPositionOffset = pOriginalHiddingOffset * pCamera.aspect / clGameDefs.cASPECT_RATIO;
			pWorkingHiddenPosition = new Vector2(hiddenPositionOffset, hiddenPosition.y);
		}
		else {
			pWorkingShowingPosition = new Vector2(pOriginalShowingOffset, showingPosition.y);
			pWorkingHiddenPosition = new Vector2(pOriginalHiddingOffset, hiddenPosition.y);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(processingSpring){

			// On the frame the countdown crosses zero, it is clamped and the spring runs that same
			// frame. Earlier frames return here and also skip the debug toggles below.
			if(springDelay > 0){
				springDelay -= Time.deltaTime;
				if(springDelay < 0)
					springDelay = 0;
				else
					return;
			}

			// Depth is held at showingPosition.z while the spring runs.
			springComponent.Process();
			if(useWorldPosition)
				this.transform.localPosition = new Vector3(springComponent.p1.x, springComponent.p1.y, showingPosition.z);
			else
				this.transform.localPosition = new Vector3(springComponent.p1.x, springComponent.p1.y, showingPosition.z);
			
			// Stops per-frame updates once the spring settles, and IsIdle reflects this flag.
			if(springComponent.IsIdle())
				processingSpring = false;
		}
		
		if(debugHide){
			debugHide = false;
			SpringToHiddenPosition();
		}
		if(debugShow){
			debugShow = false;
			SpringToShowingPosition();
		}
	}

	void OnDrawGizmosSelected(){

		if(showSceneViewGizmos == false)
			return;

		Vector3 cubeRadius = new Vector3(0.2f, 0.2f, 0.2f);

		Gizmos.color = Color.yellow;
		// Draws the stored targets as world coordinates, without aspect scaling or the parent
		// transform, beside the current world position.
		Gizmos.DrawWireCube(showingPosition, cubeRadius);

		Gizmos.color = Color.red;
		Gizmos.DrawWireCube(hiddenPosition, cubeRadius);

		Gizmos.color = Color.magenta;
		Gizmos.DrawWireCube(transform.position, cubeRadius);
	}
	
	public void SnapToHiddenPosition(){
		// With both points equal there is no motion. processingSpring still lets Update run until
		// the spring reports idle.
		springComponent.SetP0(pWorkingHiddenPosition);
		springComponent.SetP1(pWorkingHiddenPosition);
		processingSpring = true;
		if(useWorldPosition)
			this.transform.localPosition = new Vector3(springComponent.p1.x, springComponent.p1.y, showingPosition.z);
		else
			this.transform.localPosition = new Vector3(springComponent.p1.x, springComponent.p1.y, showingPosition.z);
	}
	
	public void SnapToShowingPosition(){
		springComponent.SetP0(pWorkingShowingPosition);
		springComponent.SetP1(pWorkingShowingPosition);
		processingSpring = true;
		if(useWorldPosition)
			this.transform.localPosition = new Vector3(springComponent.p1.x, springComponent.p1.y, showingPosition.z);
		else
			this.transform.localPosition = new Vector3(springComponent.p1.x, springComponent.p1.y, showingPosition.z);
	}
	
	public void SpringToHiddenPosition(float springDelay_ = 0f){
		springDelay = springDelay_;
		// Only the target changes. p1 keeps its current value, so the element travels from
		// wherever it is now.
		springComponent.SetP0(pWorkingHiddenPosition);
		processingSpring = true;
	}
	
	public void SpringToShowingPosition(float springDelay_ = 0f){
		springDelay = springDelay_;
		springComponent.SetP0(pWorkingShowingPosition);
		processingSpring = true;
	}
	
	public bool IsIdle(){
		return(processingSpring == false);
	}

	public bool IsNearEnough(){
		return(springComponent.IsInsideNearRadius());
	}
	
	/// <summary>
	/// Recomputes the working targets but does not move the element until the next Snap or Spring
	/// call.
	/// </summary>
	public void ChangeShowingPosition(Vector3 newPos){
		showingPosition = newPos;
		RecalculateOriginalPositions();
		UpdateWorkingTimePositionVariables();
	}
	
	public void ChangeHiddenPosition(Vector3 newPos){
		hiddenPosition = newPos;
		RecalculateOriginalPositions();
		UpdateWorkingTimePositionVariables();
	}
}
