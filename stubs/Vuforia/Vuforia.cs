// Stand-in for the AR camera library (a device): the camera's focus, the tracking of image targets
// that the host sets, and the types that the editor interfaces in src/ name.
using System.Collections.Generic;
using UnityEngine;

public class CameraDevice
{
	public enum FocusMode { FOCUS_MODE_TRIGGERAUTO, FOCUS_MODE_CONTINUOUSAUTO }

	public static CameraDevice Instance = new CameraDevice();

	// Whether this device takes continuous autofocus.
	public bool takesContinuousAutofocus = true;
	public FocusMode? focusMode;

	public bool SetFocusMode(FocusMode mode)
	{
		if (mode == FocusMode.FOCUS_MODE_CONTINUOUSAUTO && !takesContinuousAutofocus) return false;
		focusMode = mode;
		return true;
	}
}

public interface ITrackableEventHandler
{
	void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

// On an image target's object; the host sets what the camera sees of it.
public class TrackableBehaviour : MonoBehaviour
{
	public enum Status { UNKNOWN, NOT_FOUND, DETECTED, TRACKED }

	public Status CurrentStatus = Status.UNKNOWN;
	List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

	public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { handlers.Add(handler); }

	public void SetStatus(Status status)
	{
		Status previous = CurrentStatus;
		CurrentStatus = status;
		foreach (ITrackableEventHandler h in handlers) h.OnTrackableStateChanged(previous, status);
	}
}

public static class TargetFinder
{
	public enum InitState { INIT_DEFAULT, INIT_RUNNING, INIT_SUCCESS, INIT_ERROR_NO_NETWORK_CONNECTION, INIT_ERROR_SERVICE_NOT_AVAILABLE }
	public enum UpdateState { UPDATE_OK, UPDATE_ERROR_AUTHORIZATION_FAILED, UPDATE_ERROR_NO_NETWORK_CONNECTION, UPDATE_ERROR_SERVICE_NOT_AVAILABLE }

	public struct TargetSearchResult
	{
		public string TargetName;
		public string UniqueTargetId;
	}
}

public interface IEditorTrackableBehaviour
{
	string TrackableName { get; }
}

public interface Marker
{
	int MarkerID { get; }
}

public interface MultiTarget
{
	string Name { get; }
}
