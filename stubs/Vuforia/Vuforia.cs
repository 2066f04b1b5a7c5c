// Stand-in for the AR camera library (a device): the camera's focus, the tracking of image targets
// that the host sets, and the types that the editor interfaces in src/ name. It prints the focus modes asked for.
using System;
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
		bool refused = mode == FocusMode.FOCUS_MODE_CONTINUOUSAUTO && !takesContinuousAutofocus;
		Console.WriteLine("  focus: " + mode + (refused ? " refused" : ""));
		if (refused) return false;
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
	public enum InitState { }
	public enum UpdateState { }
	public struct TargetSearchResult { }
}

public interface IEditorTrackableBehaviour { }

public interface Marker { }

public interface MultiTarget { }
