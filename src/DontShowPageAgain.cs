/*
 * Remembers a "don't show this page again" checkbox in PlayerPrefs, keyed by the checkbox's object
 * name, and on enable swaps this page for showThisInstead when it was ticked.
 */
using UnityEngine;
using System.Collections;

public class DontShowPageAgain : MonoBehaviour
{
	public UICheckbox dontShowCheckbox;
	public GameObject showThisInstead;
	void OnEnable ()
	{
		StartCoroutine("EnableCoroutine");		
	}
	
	IEnumerator EnableCoroutine ()
	{
		//wait to enable/disable for a bit so that the scroll isn't added to multipletimes
		yield return new WaitForSeconds(0.01f);
		
		// A stored 0, or no key at all, means the page is shown.
		bool shouldIShow = PlayerPrefs.GetInt(dontShowCheckbox.name, 0) == 0;
		
		dontShowCheckbox.isChecked = !shouldIShow;
		
		
		
		if(!shouldIShow)
		{
			showThisInstead.SetActiveRecursively(true);
			gameObject.SetActiveRecursively(false);
		}
		
		StopCoroutine("EnableCoroutine");		
	}
	
	void OnDisable ()
	{
		StopAllCoroutines();
		
		PlayerPrefs.SetInt(dontShowCheckbox.name, (dontShowCheckbox.isChecked) ? 1 : 0);
		PlayerPrefs.Save();
	}
}
