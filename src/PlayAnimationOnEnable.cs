/*
 * Plays animationName on enable; AnimateOut plays the bounce-out clip, then deactivates the object
 * one second later.
 */
using UnityEngine;
using System.Collections;

public class PlayAnimationOnEnable : MonoBehaviour 
{
	public string animationName = "WorldTourBounceIn";
	
	void OnEnable ()
	{
		animation.Play(animationName);
		
	}
	
	IEnumerator AnimateOut()
	{
		animation.Play("WorldTourBounceOut");
		
			
		yield return new WaitForSeconds(1.0f);
		
		gameObject.SetActiveRecursively(false);
	}
	
}
