/*
 * Abstract base for menu cards, holding a slot index and input and self-disable flags, with the
 * lifecycle every card implements.
 */
using UnityEngine;

public abstract class clMenuCard : MonoBehaviour 
{
	[Header("Menu Card Base")]
	public int slotID;
	public bool isInputEnabled;
	public bool selfDisable;

	public abstract void Setup();
	public abstract void Show();
	public abstract void Hide();
	public abstract void Refresh();
	public abstract void SetInputEnable(bool state);
	public abstract void CleanUp();
}
