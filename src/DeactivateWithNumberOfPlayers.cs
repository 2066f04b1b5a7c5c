using UnityEngine;

public class DeactivateWithNumberOfPlayers : MonoBehaviour {

	public int deactivateObjectPlayerThreshold = 1;

	// Update is called once per frame
	void Update () {
		// Hides this object for good once enough custom names are entered; it is never reactivated
		// here.
		if( MainController.instance.numPlayers >= deactivateObjectPlayerThreshold )
		{
			gameObject.SetActiveRecursively(false);
		}
	}
}
