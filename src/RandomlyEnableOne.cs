/*
 * On enable, turns off the UISprite on every listed object, then turns one back on at a random
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomlyEnableOne : MonoBehaviour
{
	public List<GameObject> randomlyEnableOneOfThese = new List<GameObject>();
	void OnEnable ()
	{
		foreach(GameObject go in randomlyEnableOneOfThese)
		{
			go.GetComponent<UISprite>().enabled = false;	
		}
		
		randomlyEnableOneOfThese[Random.Range(0, randomlyEnableOneOfThese.Count)].GetComponent<UISprite>().enabled = true;
	}
}
