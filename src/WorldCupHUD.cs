/*
 * On enable, puts the joystick on the right and the kick button on the left when Options
 * flipControls is set, and the reverse otherwise; the option is read only at that moment.
 */
using UnityEngine;

public class WorldCupHUD : MonoBehaviour
{
	
	public GameObject joystickLeft, joystickRight;
	public GameObject kickBtnLeft, kickBtnRight;
	
	void OnEnable ()
	{
		FlipControls();		
	}
	
	void FlipControls()
	{
		if(Options.instance.flipControls)
		{
			joystickLeft.SetActiveRecursively(false);
			joystickRight.SetActiveRecursively(true);
			
			kickBtnLeft.SetActiveRecursively(true);
			kickBtnRight.SetActiveRecursively(false);
		}
		else
		{
			joystickLeft.SetActiveRecursively(true);
			joystickRight.SetActiveRecursively(false);
			
			kickBtnLeft.SetActiveRecursively(false);
			kickBtnRight.SetActiveRecursively(true);
		}
	}
	
}
