/*
 * Activates targetToEnable and its children when this object is enabled; unless
 * alsoDisableTargetOnDisable is cleared, deactivates it on disable.
 */
using UnityEngine;

public class EnableOtherOnEnable : MonoBehaviour 
{
	public GameObject targetToEnable;
	public bool alsoDisableTargetOnDisable = true;
	
	void OnEnable()
	{
		if(targetToEnable != null)
		{
			targetToEnable.SetActiveRecursively(true);
		}
	}
	
	void OnDisable()
	{
		if(alsoDisableTargetOnDisable && targetToEnable != null)
		{
			targetToEnable.SetActiveRecursively(false);
		}
	}
}
