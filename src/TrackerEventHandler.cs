using UnityEngine;

/// <summary>
/// Sits on an image target and hands the AR camera's found and lost events for it to MainController.
/// </summary>
public class TrackerEventHandler : MonoBehaviour, ITrackableEventHandler {

	void Start () {
		GetComponent<TrackableBehaviour>().RegisterTrackableEventHandler(this);
	}

	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
	{
		if( newStatus == TrackableBehaviour.Status.DETECTED || newStatus == TrackableBehaviour.Status.TRACKED )
		{
			MainController.instance.TrackerFound(gameObject);
		}
		else
		{
			MainController.instance.TrackerLost(gameObject);
		}
	}
}
