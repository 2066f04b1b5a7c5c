/*
 * Hides the no-dollar-bill pause panel 0.05 seconds after the screen is enabled, and again
 * whenever both panels are found active in the same frame.
 */
using UnityEngine;
using System.Collections;

public class PauseScreen : MonoBehaviour 
{
	// Pause elements.
	public GameObject withDollarBill;
	public GameObject noDollarBill;

	private void OnEnable()
	{
		StartCoroutine("DelayBeforeAction");
	}
	
	private void OnDisable()
	{
		StopCoroutine("DelayBeforeAction");
	}
	
	private void Update()
	{
		// Stop other panel from appearing, this is a bugfix.
		if(withDollarBill.active && noDollarBill.active)
		{
			StartCoroutine("DelayBeforeAction");
		}
	}
	
	private IEnumerator DelayBeforeAction()
	{
		yield return new WaitForSeconds(0.05f);
		noDollarBill.SetActiveRecursively(false);
		StopCoroutine("DelayBeforeAction");
	}
}
