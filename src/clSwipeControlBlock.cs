using UnityEngine;

public class clSwipeControlBlock : MonoBehaviour 
{
	// ID of the block, generated dynamically by its SwipeControl controller
	// originalPosition stores the block position before the parent SwipeControl moves it
	public int index;
	public Vector2 blockSize;
	public Vector3 originalPosition;
	
	public bool showSceneViewGizmos = true;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	// --------------------------------------------------------------------------------------------
	// Debugging
	// --------------------------------------------------------------------------------------------
	void OnDrawGizmosSelected()
	{
		if (!showSceneViewGizmos)
		{
			return;
		}
		
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireCube(transform.position, blockSize);
	}
}
