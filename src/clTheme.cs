/*
 * Holds one theme's colours as serialized Color32 fields, all white by default. They cover the
 * background, bomb, trail and player, then a group of menu colours for text, buttons, currency,
 * tutorial and fader.
 */
using UnityEngine;

public class clTheme : MonoBehaviour {
	public Color32 BackgroundColor = Color.white;
	public Color32 BombColor = Color.white;
	public Color32 TrailColor = Color.white;
	public Color32 PlayerColor = Color.white;
	
	/*
	MENU COLORS  
		  ----------------------------------
		 */
	public string MENUS="----------------------------------";
	public Color32 menuTextColor = Color.white;
	public Color32 menuButtonColor = Color.white;
	public Color32 menuCurrencyColor = Color.white;
	public Color32 menuTutorialColor = Color.white;
	public Color32 menuFaderColor = Color.white;

}
