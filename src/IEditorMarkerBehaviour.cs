/// <summary>
/// Editor-side marker trackable exposing its marker ID, an ID setter and marker initialization.
/// </summary>
public interface IEditorMarkerBehaviour : IEditorTrackableBehaviour
{
	int MarkerID
	{
		get;
	}

	bool SetMarkerID(int markerID);

	void InitializeMarker(Marker marker);
}
