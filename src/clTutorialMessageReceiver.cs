using UnityEngine;

public class clTutorialMessageReceiver : MonoBehaviour 
{
	public clTutorialMessageReceiver()
	{
	}
	
	public void StartClimbing()
	{
	}
	
	public void StopClimbing()
	{
	}
		
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
