/*
 * Whenever this object is enabled, deactivates every listed object and its children.
 */
using UnityEngine;

public class DisableOthersOnEnable : MonoBehaviour 
{
	public GameObject[] hideThese;
	
	void OnEnable ()
	{
		for(int i = 0; i <  hideThese.Length; i++)
		{
			hideThese[i].SetActiveRecursively(false);
		}
	}
}
