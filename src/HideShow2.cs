/*
 * When a left mouse press, raycast from the object named "Camera", first hits this object's
 * collider, sends DoStuff to this object, which applies four hide and show lists.
 */
using UnityEngine;

public class HideShow2 : MonoBehaviour {
	public GameObject[] HideThese;
	public GameObject[] ShowThese;
	public GameObject[] HideThese2;
	public GameObject[] ShowThese2;
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			if( Physics.Raycast (GameObject.Find("Camera").camera.ScreenPointToRay(Input.mousePosition),out hit))
			{

				if(hit.collider == collider )
				{
					SendMessage("DoStuff");
				}
				
			}
		}
	}
	
	void DoStuff ()
	{
		// The lists run in the order hide, show, hide2, show2, so an object in two lists ends in
		// the state of the later one; null entries are skipped.
		foreach(GameObject _go in HideThese)
		{
			if(_go != null)
			{
				_go.SetActiveRecursively(false);
			}
		}
		foreach(GameObject _go in ShowThese)
		{
			if(_go != null)
			{
				_go.SetActiveRecursively(true);
			}
		}
		
		foreach(GameObject _go in HideThese2)
		{
			if(_go != null)
			{
				_go.SetActiveRecursively(false);
			}
		}
		foreach(GameObject _go in ShowThese2)
		{
			if(_go != null)
			{
				_go.SetActiveRecursively(true);
			}
		}
	}
}
