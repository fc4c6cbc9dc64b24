/*
 * Drag-and-fling carousel that lays its blocks out in a row or column under a generated cursor
 * object and scrolls them by moving that cursor. Awake parents the blocks to the cursor and calls
 * UpdateBlockOffsets, which places each block and derives the cursorMin and cursorMax limits.
 * Update hit-tests touch or mouse input against this object's 2D collider, drags the cursor while
 * held and builds momentum. On release it picks a target block and eases the cursor there under
 * auto control. While moving, blocks are scaled or hidden by distance from a pivot, and
 * activeIndex tracks the block nearest this object.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(BoxCollider2D))]
public class clSwipeControl : MonoBehaviour 
{
	/// <summary>
	/// Set by whichever instance ran Awake last and read only by SwipeControlHasInputLock.
	/// </summary>
	private static clSwipeControl lastKnownInstance = null;
	
	// --------------------------------------------------------------------------------------------
	// Options
	// --------------------------------------------------------------------------------------------
	public bool verticalControl;
	/// <summary>
	/// How far, in cursor local units, a drag may run past cursorMin or cursorMax before
	/// CapCursorPositionVector clamps it.
	/// </summary>
	public float overSwipeTolerance = 1.0f;
	/// <summary>
	/// Multiplier from frame-to-frame drag delta to cursor movement, rescaled in Awake by screen
	/// height.
	/// </summary>
	public float screenToSwipeRatio = 0.01f;
	public bool isInputEnabled = true;
	public float momentumDecay = 0.85f;
	public float momentumAcc = 0.0001f; 
	/// <summary>
	/// Read only in the vertical release branch; the horizontal branch uses a fixed factor of 10/5
	/// instead.
	/// </summary>
	public float momentumIndexFlingMultiplier = 0.005f; 
	/// <summary>
	/// Auto travel starts at autoControlMaxSpeed, grows by autoControlAccelFactor per second, and
	/// snaps to the target once within autoControlSnapDistance.
	/// </summary>
	public float autoControlMaxSpeed = 7.0f;
	public float autoControlAccelFactor = 0.5f;
	public float autoControlSnapDistance = 0.008f;
	
	// --------------------------------------------------------------------------------------------
	// Touch Event Notifications
	// --------------------------------------------------------------------------------------------
	public bool touchEventsEnabled;
	/// <summary>
	/// touchDownNotification is posted on the first frame of contact and touchUpNotification when a
	/// touch ends while still over the control; either is skipped when empty.
	/// </summary>
	public string touchDownNotification;
	public string touchUpNotification;
	
	// --------------------------------------------------------------------------------------------
	// Size and Pivot
	// --------------------------------------------------------------------------------------------
	public Vector2 blockSize;
	public Vector2 blockSpacing;
	
	// --------------------------------------------------------------------------------------------
	// Scale Options
	// --------------------------------------------------------------------------------------------
	public enum SCALE_MODE {SCALE_DEFAULT, SCALE_BORDER, SCALE_NONE};
	/// <summary>
	/// DEFAULT scales blocks from 1 down to 0.5 at scaleDownDistance and then to 0 at
	/// scaleInvisibleDistance. BORDER keeps them at full size until scaleDownDistance and then
	/// shrinks them to 0. NONE only hides blocks beyond scaleInvisibleDistance.
	/// </summary>
	public SCALE_MODE scaleMode;
	
	// pivot center on x-y
	public Vector2 scalePivotOffset = Vector2.zero;
	
	// distance from pivot at which the block is scaled down to 50%
	public float scaleDownDistance = 4.0f;
	
	// distance from pivot at which the block becomes invisible
	public float scaleInvisibleDistance = 5.0f;
	
	// --------------------------------------------------------------------------------------------
	// Hints Options
	// --------------------------------------------------------------------------------------------
	public int hintMinIndex;
	/// <summary>
	/// Limit cursor travel to a subrange of blocks. A hintMinIndex of 0 keeps the first block as
	/// the limit, and a hintMaxIndex of 0 or less keeps the last block.
	/// </summary>
	public int hintMaxIndex;

	// --------------------------------------------------------------------------------------------
	// SceneView Debugging
	// --------------------------------------------------------------------------------------------
	public bool showSceneViewGizmos = true;
	
	// --------------------------------------------------------------------------------------------
	// Private Control Variables
	// --------------------------------------------------------------------------------------------
	private Camera pCamera;
	
	/// <summary>
	/// List order sets the layout order and each block's index.
	/// </summary>
	public List<clSwipeControlBlock> blocks;
	
	/// <summary>
	/// Every block is a child of this object, so moving it scrolls them all; centering block i
	/// means putting it at the negative of that block's originalPosition.
	/// </summary>
	private GameObject cursor;
	private bool isRollOverStateOn;
	private bool cursorAutoControl;
	/// <summary>
	/// True when neither dragging nor travelling; it gates block scaling and activeIndex polling.
	/// </summary>
	public bool isIdle; 
	/// <summary>
	/// Horizontally cursorMax is the upper x limit near the first block and cursorMin the lower
	/// one. Vertically the blocks run down into negative y, so cursorMax is the lower y limit and
	/// cursorMin the upper, which is why the vertical comparisons are mirrored.
	/// </summary>
	private float cursorMax;
	private float cursorMin;
	private Vector2 lastScreenTouchPosition;
	/// <summary>
	/// Signed fling strength built while dragging; its sign picks the direction of the block shift
	/// on release.
	/// </summary>
	private float momentum;
	
	private Vector3 cursorTargetPosition;
	private Vector3 cursorTargetVelocity;
	private float smoothDampVelocity;
	private float autoControlCurrentSpeed;

	public int activeIndex;
	/// <summary>
	/// When true, activeIndex is recomputed every 0.05 s while moving; otherwise it changes only
	/// when auto travel settles.
	/// </summary>
	public bool poolActiveIndex;
	private float poolActiveIndexIntervalAcc;
	
	/// <summary>
	/// Static, so one grip is shared by every instance. While it is set, hit tests consider only
	/// the SwipeControl layer.
	/// </summary>
	private static bool swipeControlHasGrip;
	/// <summary>
	/// If the last awakened instance has been destroyed, and so tests equal to null under Unity's
	/// object comparison, the grip is cleared first so it cannot stay set after that object is
	/// gone.
	/// </summary>
	public static bool SwipeControlHasInputLock()
	{
		if (lastKnownInstance == null)
		{
			swipeControlHasGrip = false;
		}
		
		return swipeControlHasGrip;
	}
	
	/// <summary>
	/// Bit mask holding only the SwipeControl layer bit, set in Awake.
	/// </summary>
	private int layerMaskSwipeControl;
	
	// --------------------------------------------------------------------------------------------
	// Setup
	// --------------------------------------------------------------------------------------------
	void Awake()
	{
		// The menu camera converts touch and mouse screen positions into world points for the
		// collider hit test.
		pCamera = clMenuManager.GetInstance().pMenuCameraObject;
		if (pCamera == null)
		{
			Debug.Log("ERROR: No Menu Camera Found!");
		}
		
		
		isRollOverStateOn = false;
		cursorAutoControl = false;
		isIdle = true;
		
		// create cursor object --------------------------------
		cursor = new GameObject("Cursor");
		cursor.transform.parent = transform;
		cursor.transform.localPosition = Vector3.zero;
		// Scales the drag ratio against a 768-pixel-tall reference. Example: on a 1536-pixel-tall
		// screen the default 0.01 becomes 0.005.
		screenToSwipeRatio *= 768.0f / Screen.height;
		// -----------------------------------------------------
		
		// attach blocks as children
		// cursor will move, setting the relative X of the blocks using the block's swipe position
		int i = 0;
		// Each block gets the control's blockSize and a running index, and is then parented under
		// the cursor, which sits at the local origin.
		foreach (clSwipeControlBlock block in blocks )
		{
			block.blockSize = blockSize;
			block.index = i++;
			GameObject go = block.gameObject;
			go.transform.parent = cursor.transform;
		}
	
		// Must run after parenting, so block positions are set relative to the cursor.
		UpdateBlockOffsets();
		
		activeIndex = 0;
		poolActiveIndexIntervalAcc = 0;
        int layer = LayerMask.NameToLayer("SwipeControl");
        gameObject.layer = layer;
		layerMaskSwipeControl = 1 << layer;
		lastKnownInstance = this;
	}
	
	/// <summary>
	/// Places blocks along the axis and recomputes the cursor limits. Example: three blocks of
	/// width 2 with spacing 0.5 land at x = 0, 2.5 and 5; the loop then ends with blockPosX 7.5 and
	/// deltaX 2.5, and both feed the limits below.
	/// </summary>
	void UpdateBlockOffsets()
	{
		float blockPosX = 0;
		float blockPosY = 0;
		
		float deltaX = 0;
		float deltaY = 0;
		
		foreach (clSwipeControlBlock block in blocks)
		{
			deltaX = verticalControl ? 0 : block.blockSize.x + blockSpacing.x;
			deltaY = verticalControl ? block.blockSize.y + blockSpacing.y : 0;
			
			// setup next block's position
			
			Vector3 theBlockPosition = new Vector3(blockPosX, blockPosY, block.transform.localPosition.z);
			block.transform.localPosition = theBlockPosition;
			block.originalPosition = theBlockPosition;
			
			blockPosX += deltaX;
			blockPosY -= deltaY;
		}
		
		// calculate dragging limits, cursor limits - distance in world units -----------------------------------
		
		// max hint limit
		cursorMax = 0;
		// Example with the layout above and hintMinIndex 1: cursorMax = -2.5, so the cursor cannot
		// come nearer the start than the position that centers block 1. The index is capped at
		// Count - 1.
		if (hintMinIndex != 0)
		{
			if (!verticalControl)
			{
				cursorMax = -deltaX * (hintMinIndex >= blocks.Count - 1 ? blocks.Count - 1 : hintMinIndex);		
			}
			else
			{
				cursorMax = deltaY * (hintMinIndex >= blocks.Count - 1 ? blocks.Count - 1 : hintMinIndex);		
			}
		}

		// min hint limit
		if (blocks.Count > 0)
		{	
			if (hintMaxIndex > 0)
			{
				if (verticalControl)
				{
					// Vertical case with deltaY 2.5, blockPosY -7.5 and hintMaxIndex 1: -(-7.5 +
					// 2.5 * 2) = 2.5, the cursor y that centers block 1.
					cursorMin = -(blockPosY + deltaY * (hintMaxIndex >= blocks.Count - 1 ? blocks.Count : hintMaxIndex + 1));		
				}
				else
				{
					cursorMin = -(blockPosX - deltaX * (hintMaxIndex >= blocks.Count - 1 ? blocks.Count : hintMaxIndex + 1));			
				}
			}
			else
			{
				// With no upper hint, the limit is the negative of the last block's position.
				// Example: -(7.5 - 2.5) = -5 centers the block at x = 5.
				cursorMin = verticalControl ? -(blockPosY + deltaY) : -(blockPosX - deltaX);
			}
		}
		else
		{
			// With no blocks both limits stay at 0.
			cursorMin = 0;	
		}
		//------------------------------------------------------------------------------------------------------
	}
	
	/// <summary>
	/// Measures each block's distance along the scroll axis from the pivot (this object's position
	/// plus scalePivotOffset), then hides the block or sets its scale according to scaleMode.
	/// </summary>
	void UpdateBlockScales()
	{
		// better to have a private list with references than using GetComponent every time
		foreach (clSwipeControlBlock block in blocks)
		{
			float distance = 0;
			if (!verticalControl)
			{
				distance = Mathf.Abs(scalePivotOffset.x + transform.position.x - block.transform.position.x);
			}
			else
			{
				distance = Mathf.Abs(scalePivotOffset.y + transform.position.y - block.transform.position.y);
			}
				
			if (distance > scaleInvisibleDistance)
			{
				block.gameObject.SetActive(false);
			}
			else
			{
				block.gameObject.SetActive(true);
				
				if (scaleMode == SCALE_MODE.SCALE_DEFAULT)
				{
					if (distance > scaleDownDistance)
					{
						// Example with DEFAULT, scaleDownDistance 4 and scaleInvisibleDistance 5:
						// at distance 4.5 the factor is 1 - 0.5 / 1 = 0.5, giving scale 0.25. The
						// 0.0001 stands in for a zero range to avoid dividing by zero.
						float scaleTimeFactor = 1.0f - ((distance - scaleDownDistance) / (scaleInvisibleDistance - scaleDownDistance == 0 ? 0.0001f : scaleInvisibleDistance - scaleDownDistance));
						block.transform.localScale = Vector3.Lerp(Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f), scaleTimeFactor);
					}
					else
					{
						// Example: at distance 2 with scaleDownDistance 4 the factor is 0.5,
						// giving scale 0.75.
						float scaleTimeFactor = 1.0f - (distance/(scaleDownDistance == 0 ? 0.0001f : scaleDownDistance));
						block.transform.localScale = Vector3.Lerp(new Vector3(0.5f, 0.5f, 0.5f), Vector3.one, scaleTimeFactor);
					}
				}
				
				if (scaleMode == SCALE_MODE.SCALE_BORDER)
				{
					if (distance > scaleDownDistance)
					{
						float scaleTimeFactor = 1.0f - ((distance - scaleDownDistance) / (scaleInvisibleDistance - scaleDownDistance == 0 ? 0.0001f : scaleInvisibleDistance - scaleDownDistance));
						block.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, scaleTimeFactor);
					}
					else
					{
						block.transform.localScale = Vector3.one;
					}
				}
			}
		}
	}
	
	// --------------------------------------------------------------------------------------------
	// Events
	// --------------------------------------------------------------------------------------------
	
	void Update()
	{
		// With input disabled the whole update stops, including auto travel and scaling.
		if (!isInputEnabled)
		{			
			return;	
		}
		
        bool evtScreenClick = false;
        bool evtScreenClickUp = false;
		
		Vector2 touchPos = Vector2.zero;
		
		// Only the first touch is read.
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			touchPos = touch.position;
			
			Vector3 screenTouch3D = pCamera.ScreenToWorldPoint(touch.position);
			Vector2 screenTouch2D = new Vector2(screenTouch3D.x, screenTouch3D.y);
			
			// Once a drag holds the grip, the hit test sees only the SwipeControl layer. Otherwise
			// it takes whichever collider is at the point and must find this one.
			if (swipeControlHasGrip)
			{
				if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(screenTouch2D, layerMaskSwipeControl))
				{
					if (touch.phase == TouchPhase.Ended)
					{
                        evtScreenClickUp = true;
					}
                    evtScreenClick = true;
				}
			}
			else
			{
				if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(screenTouch2D))
				{
					if (touch.phase == TouchPhase.Ended)
					{
                        evtScreenClickUp = true;
					}
					evtScreenClick = true;
				}
			}
		}
		
		// Mouse input only raises evtScreenClick, never the click-up flag, so touchUpNotification
		// is posted only from touch input.
		if (SystemInfo.deviceType == DeviceType.Desktop)
		{
			if (Input.GetButton("Fire1"))
			{
				touchPos = Input.mousePosition;
				Vector3 screenTouch3D = pCamera.ScreenToWorldPoint(Input.mousePosition);
				Vector2 screenTouch2D = new Vector2(screenTouch3D.x, screenTouch3D.y);
				
				if (swipeControlHasGrip)
				{
					if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(screenTouch2D, layerMaskSwipeControl))
					{
						evtScreenClick = true;	
					}
				}
				else
				{
					if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(screenTouch2D))
					{
						evtScreenClick = true;	
					}
				}
			}
		}
		
		// Only frame-to-frame differences of this value are used, as the drag delta below.
		touchPos = cursor.transform.InverseTransformPoint(touchPos);
		
		if (evtScreenClick)
		{
			swipeControlHasGrip = true;
			
			// The first frame of contact cancels auto travel, marks the control busy and records
			// the start point, so no jump comes from a stale position.
			if (!isRollOverStateOn)
			{
				isRollOverStateOn = true;
				cursorAutoControl = false;
				isIdle = false;
				lastScreenTouchPosition = touchPos;
				
				if (touchEventsEnabled && !string.IsNullOrEmpty(touchDownNotification))
				{
					clNotificationCenter.PostNotification(this, touchDownNotification);
				}
			}
			else if (evtScreenClickUp)
			{
				if (touchEventsEnabled && !string.IsNullOrEmpty(touchUpNotification))
				{
					clNotificationCenter.PostNotification(this, touchUpNotification);			
				}
			}
		}
		else
		{
			if (isRollOverStateOn)
			{
				isRollOverStateOn = false;
			}
			
			// Cleared on any frame with no hit, including when a finger slides off the collider.
			swipeControlHasGrip = false;
		}
		
		// Moves a fraction speed * deltaTime of the remaining gap each frame. Example: speed 7 at
		// 60 fps closes about 11.7% of the gap per frame, and speed rises 0.5 per second until the
		// cursor snaps and goes idle.
		if (cursorAutoControl)
		{
			if (!isIdle)
			{
				Vector2 cursorPos = cursor.transform.localPosition;
				
				if (!verticalControl)
				{
					cursorPos.x += (cursorTargetPosition.x - cursorPos.x) * autoControlCurrentSpeed  * Time.deltaTime;
					if (Mathf.Abs(cursorTargetPosition.x - cursorPos.x) < autoControlSnapDistance)
					{
						cursorPos.x = cursorTargetPosition.x;	
						
						isIdle = true;
						activeIndex = GetNearestIndex();
					}
				}
				else
				{
					cursorPos.y += (cursorTargetPosition.y - cursorPos.y) * autoControlCurrentSpeed * Time.deltaTime;
					if (Mathf.Abs(cursorTargetPosition.y - cursorPos.y) < autoControlSnapDistance)
					{
						cursorPos.y = cursorTargetPosition.y;
						
						isIdle = true;
						activeIndex = GetNearestIndex();
					}
				}
				
				CapCursorPositionVector(ref cursorPos);
				
				autoControlCurrentSpeed += autoControlAccelFactor * Time.deltaTime;
				
				cursor.transform.localPosition = cursorPos;
			}
		}
		else
		{
			if (isRollOverStateOn)
			{
				Vector2 delta = touchPos - lastScreenTouchPosition;
				
				if (verticalControl)
				{
					delta.x = 0;
				}
				else
				{
					delta.y = 0;
				}
				
				Vector2 cursorPos = cursor.transform.localPosition;
				cursorPos = cursorPos + (delta * screenToSwipeRatio);
				
				// Drag velocity in pixels per second scaled by momentumAcc, then decayed. Example:
				// -20 pixels in 0.016 s gives -1250 * 0.0001 = -0.125 before the 0.85 decay; a
				// zero deltaTime is replaced to avoid dividing by zero.
				momentum += (delta.x + delta.y)/(Time.deltaTime == 0 ? 0.0001f : Time.deltaTime) * momentumAcc;
				momentum *= momentumDecay;
					
				CapCursorPositionVector(ref cursorPos);
				
				cursor.transform.localPosition = cursorPos;
			
				lastScreenTouchPosition = touchPos;
			}
			else
			{
				// Release path: it runs on one frame only, because it ends by switching on auto
				// control.
				Vector2 cursorPos = cursor.transform.localPosition;
				
				if (!verticalControl)
				{
					// Past either limit the cursor travels back to the first or last block;
					// TravelToBlockIndex further clamps to the hint limits.
					if (cursorPos.x > cursorMax)
					{
						TravelToBlockIndex(0);
					}
					else if (cursorPos.x < cursorMin)
					{
						TravelToBlockIndex(blocks.Count-1);
					}
					else
					{
						int theIndex = GetNearestIndex();
						float momentumValue = Mathf.Abs(momentum);
						// Horizontal shift is round(|momentum| * 2). Example: momentum -1.3 gives
						// 2.6, which rounds to 3, so negative momentum (dragging toward lower x)
						// moves three blocks toward higher indices.
						int blockShiftAmount = Mathf.RoundToInt(momentumValue*10.0f/5.0f);
						
						if (momentum < 0)
						{
							theIndex += blockShiftAmount;	
						}
						else
						{
							theIndex -= blockShiftAmount;	
						}
					
						if (theIndex < 0)
						{
							theIndex = 0;
						}
						
						if (theIndex >= blocks.Count)
						{
							theIndex = blocks.Count - 1;
						}
						
						TravelToBlockIndex(theIndex);
					}
				}
				else
				{
					if (cursorPos.y < cursorMax)
					{
						TravelToBlockIndex(0);
					}
					else if (cursorPos.y > cursorMin)
					{
						TravelToBlockIndex(blocks.Count-1);
					}
					else
					{
						int theIndex = GetNearestIndex();
						float momentumValue = Mathf.Abs(momentum);
						// Vertical shift is round(|momentum| * 10 * momentumIndexFlingMultiplier),
						// and here positive momentum raises the index.
						int blockShiftAmount = Mathf.RoundToInt(momentumValue*10.0f*momentumIndexFlingMultiplier);
						
						if (momentum > 0)
						{
							theIndex += blockShiftAmount;	
						}
						else
						{
							theIndex -= blockShiftAmount;	
						}
					
						if (theIndex < 0)
						{
							theIndex = 0;
						}
						
						if (theIndex >= blocks.Count)
						{
							theIndex = blocks.Count - 1;
						}
						
						TravelToBlockIndex(theIndex);
					}
				}
				
				cursorAutoControl = true;
			}
		}
		
		// While moving with polling on, activeIndex is refreshed at most every 0.05 s.
		if (poolActiveIndex && !isIdle)
		{
			poolActiveIndexIntervalAcc += Time.deltaTime;
			if (poolActiveIndexIntervalAcc > 0.05f)
			{
				poolActiveIndexIntervalAcc = 0.0f;
				activeIndex = GetNearestIndex();
			}
		}
		
		if (!isIdle)
		{
			// Skipped on the frame auto travel settles, because isIdle is already set by then.
			UpdateBlockScales();
		}
	}
	
	/// <summary>
	/// Keeps the cursor within the limits widened by overSwipeTolerance, and zeroes momentum on any
	/// clamp so an over-swipe adds no fling shift.
	/// </summary>
	void CapCursorPositionVector(ref Vector2 cursorPos)
	{
		if (!verticalControl) 
		{
			if (cursorPos.x > cursorMax + overSwipeTolerance)
			{
				cursorPos.x = cursorMax + overSwipeTolerance;
				momentum = 0;
			}
			
			if (cursorPos.x < cursorMin - overSwipeTolerance) 
			{
				cursorPos.x = cursorMin - overSwipeTolerance;
				momentum = 0;
			}
		}
		else
		{
			if (cursorPos.y < cursorMax - overSwipeTolerance)
			{
				cursorPos.y = cursorMax - overSwipeTolerance;
				momentum = 0;
			}
			
			if (cursorPos.y > cursorMin + overSwipeTolerance)
			{
				cursorPos.y = cursorMin + overSwipeTolerance;
				momentum = 0;
			}			
		}
	}
	
	/// <summary>
	/// Returns the block whose world position along the axis is nearest this object's origin. It
	/// returns -1 for an empty list, and a tie keeps the lower index because the test is strict.
	/// </summary>
	int GetNearestIndex()
	{
		if (blocks.Count <= 0)
		{
			return -1;
		}
		
		float distance = 1000000000.0f;
		int closestBlockIndex = -1;
		
		for (int i = 0; i < blocks.Count; i++)
		{
			if (!verticalControl)
			{
				float blockDist = Mathf.Abs(transform.position.x - blocks[i].transform.position.x); 
				if (blockDist < distance)
				{
					distance = blockDist;
					closestBlockIndex = i;
				}
			}
			else
			{
				float blockDist = Mathf.Abs(transform.position.y - blocks[i].transform.position.y); 
				if (blockDist < distance)
				{
					distance = blockDist;
					closestBlockIndex = i;
				}	
			}
		}
		
		return closestBlockIndex;
	}
	
	// --------------------------------------------------------------------------------------------
	// Debugging
	// --------------------------------------------------------------------------------------------
	void OnDrawGizmosSelected()
	{
		// Yellow squares show the scale pivot and the two scale distances (side twice the
		// distance), magenta the block size, white the block pitch, and red the cursor and both
		// limit values.
		if (!showSceneViewGizmos)
		{
			return;
		}
		
		Vector2 pos = transform.position;
			
		Vector3 debugMarkerSize = new Vector3(0.2f, 0.2f, 0.2f);	
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireCube(pos + scalePivotOffset, debugMarkerSize);
		Gizmos.DrawWireCube(pos + scalePivotOffset, new Vector3(scaleDownDistance * 2, scaleDownDistance * 2, 0));
		Gizmos.DrawWireCube(pos + scalePivotOffset, new Vector3(scaleInvisibleDistance * 2, scaleInvisibleDistance * 2, 0));
				
		Gizmos.color = Color.magenta;
		Gizmos.DrawWireCube(pos, blockSize);
		
		Gizmos.color = Color.white;
		Gizmos.DrawWireCube(pos, new Vector2(blockSize.x + blockSpacing.x, blockSize.y + blockSpacing.y));
		
		if (cursor != null)
		{
			Gizmos.color = Color.red;
			Gizmos.DrawWireCube(cursor.transform.position, debugMarkerSize);
			
			Gizmos.DrawWireSphere(new Vector3(verticalControl?0:cursorMax, verticalControl?cursorMax:0, cursor.transform.position.z), 0.5f);
			Gizmos.DrawWireSphere(new Vector3(verticalControl?0:cursorMin, verticalControl?cursorMin:0, cursor.transform.position.z), 0.5f);
		}
	}
	
	// --------------------------------------------------------------------------------------------
	// Auto controls
	// --------------------------------------------------------------------------------------------
	public void TravelToBlockIndex(int idx)
	{
		if (idx < 0 || idx >= blocks.Count)
		{
			return;
		}
		
		cursorTargetPosition = blocks[idx].originalPosition;
		cursorTargetPosition = -cursorTargetPosition;
		
		if (hintMaxIndex != 0 || hintMinIndex != 0)
		{
			if (!verticalControl)
			{
				if (cursorTargetPosition.x > cursorMax)
				{
					cursorTargetPosition.x = cursorMax;
					momentum = 0;
				}
				
				if (cursorTargetPosition.x < cursorMin) 
				{
					cursorTargetPosition.x = cursorMin;
					momentum = 0;
				}
			}
			else
			{
				if (cursorTargetPosition.y < cursorMax)
				{
					cursorTargetPosition.y = cursorMax;
					momentum = 0;
				}
				
				if (cursorTargetPosition.y > cursorMin)
				{
					cursorTargetPosition.y = cursorMin;
					momentum = 0;
				}							
			}		
		}
		
		cursorAutoControl = true;
		isIdle = false;
		autoControlCurrentSpeed = autoControlMaxSpeed;
	}
		
	/// <summary>
	/// Moves the cursor at once with no limit clamping and clears momentum and auto control; it
	/// does not change isIdle.
	/// </summary>
	public void SnapToBlockIndex(int idx)
	{
		if (idx < 0 || idx >= blocks.Count)
		{
			return;
		}
		
		cursorTargetPosition = blocks[idx].originalPosition;
		cursorTargetPosition = -cursorTargetPosition;
		
		cursor.transform.localPosition = cursorTargetPosition;
		
		cursorAutoControl = false;
		momentum = 0;
	}
	
	// --------------------------------------------------------------------------------------------
	// Adding and removing controls
	// --------------------------------------------------------------------------------------------	
	public clSwipeControlBlock AppendBlock()
	{
		int blockIndex = blocks.Count;
		GameObject go = new GameObject("SwipeBlock" + blockIndex);
		
		clSwipeControlBlock newSwipeControlBlock = go.AddComponent<clSwipeControlBlock>();
		if (newSwipeControlBlock == null)
		{
			Debug.Log("ERROR: Unable to attach swipe control block script do block: " + go.name);
			return null; 
		}
		
		// inject properties on swipe control block
		newSwipeControlBlock.blockSize = blockSize;
		newSwipeControlBlock.index = blocks.Count;
		
		// connect to parent
		go.transform.parent = cursor.transform;
		
		blocks.Add(newSwipeControlBlock);
		UpdateBlockOffsets();
		
		return newSwipeControlBlock;
	}
	
	/// <summary>
	/// The object must already carry a clSwipeControlBlock; otherwise it logs and returns null
	/// without being added.
	/// </summary>
	public clSwipeControlBlock AppendCustomBlock(GameObject vGo)
	{
		int blockIndex = blocks.Count;
		if (vGo == null)
		{
			Debug.Log("ERROR: Cannot add a null object to the swipe control!");
			return null;
		}
				
		clSwipeControlBlock newSwipeControlBlock = vGo.GetComponent<clSwipeControlBlock>();
		if (newSwipeControlBlock == null)
		{
			Debug.Log("ERROR: Unable to get swipe control block script from object: " + vGo.name);
			return null; 
		}
		
		// inject properties on swipe control block
		newSwipeControlBlock.blockSize = blockSize;	
		newSwipeControlBlock.index = blocks.Count;
		
		// connect to parent
		vGo.transform.parent = cursor.transform;
		
		blocks.Add(newSwipeControlBlock);
		UpdateBlockOffsets();
		
		return newSwipeControlBlock;
	}
	
	public int GetActiveIndex()
	{
		return activeIndex;
	}
}
