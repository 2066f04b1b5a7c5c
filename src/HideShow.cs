/*
 * On click, hides the hide lists and shows the show lists; the show step waits showAfterSeconds,
 * and a zero or negative delay does everything in one frame.
 */
using UnityEngine;
using System.Collections;

public class HideShow : MonoBehaviour 
{
	public GameObject[] hideThese;
	public GameObject[] showThese;
	
	/// <summary>
	/// The Single lists set only each object's own active flag and leave its children's flags
	/// alone, unlike the recursive lists.
	/// </summary>
	public GameObject[] hideSingle;
	public GameObject[] showSingle;

	public float showAfterSeconds = 0.5f;

	
	void OnClick ()
	{
		if(showAfterSeconds > 0)
		{
			StartCoroutine("HideShowStuff");
		}
		else
		{
			HideShowNow();	
		}
	}
	
	IEnumerator HideShowStuff ()
	{
		foreach(GameObject go in hideThese)
		{
			go.SetActiveRecursively(false);
		}
		foreach(GameObject go in hideSingle)
		{
			go.active = false;
		}

		// Objects hidden above stay hidden through this wait, which is half a second by default.
		yield return new WaitForSeconds(showAfterSeconds);

		foreach(GameObject go in showThese)
		{
			go.SetActiveRecursively(true);
		}
		foreach(GameObject go in showSingle)
		{
			go.active = true;
		}
		
		StopCoroutine("HideShowStuff");
	}
	
	void HideShowNow()
	{
		for(int i = 0; i < hideThese.Length; i++)
		{
			hideThese[i].SetActiveRecursively(false);
		}
		foreach(GameObject go in hideSingle)
		{
			go.active = false;
		}
		
		for(int i = 0; i < showThese.Length; i++)
		{
			showThese[i].SetActiveRecursively(true);
		}
		foreach(GameObject go in showSingle)
		{
			go.active = true;
		}
	}
}
