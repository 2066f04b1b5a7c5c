/*
 * Switches a pause screen between two pieces of content: ChangeContent hides every image and text
 * object, then shows entry 0 of each for "Puzzle", or entry 1 for any other value, such as
 * SetDemo's "DemoSheet".
 */
using UnityEngine;

public class PauseContentManager : MonoBehaviour
{
	public GameObject[] imageObjects;
	public GameObject[] textObjects;
	public string currentContent = "Puzzle";
	void OnEnable ()
	{
		if(MainController.instance != null)
		{
			// The message goes to the MainController object, not to this one, and no message is
			// sent when there is no instance.
			MainController.instance.gameObject.SendMessage("ChangeContent");
		}			
	}
	
	void ChangeContent ()
	{
		foreach(GameObject _go in imageObjects)
		{
			_go.SetActiveRecursively(false);	
		}
		foreach(GameObject _go in textObjects)
		{
			_go.SetActiveRecursively(false);	
		}
		
		if(currentContent == "Puzzle")
		{
			imageObjects[0].SetActiveRecursively(true);
			textObjects[0].SetActiveRecursively(true);
		}
		else
		{
			imageObjects[1].SetActiveRecursively(true);
			textObjects[1].SetActiveRecursively(true);
		}
	}
	
	public void SetPuzzle ()
	{
		currentContent = "Puzzle";	
	}
	
	public void SetDemo ()
	{
		currentContent = "DemoSheet";	
	}
}
