/*
 * On click, sets MainController's current game state to the chosen newState.
 */
using UnityEngine;

public class ChangeStateOnClick : MonoBehaviour 
{
	public MainController.GameState newState;
	
	void OnClick ()
	{
		MainController.instance.cState = newState;	
	}
}
