/// <summary>
/// Editor-side view of a trackable's data set name and path, with a path setter returning bool.
/// </summary>
public interface IEditorDataSetTrackableBehaviour : IEditorTrackableBehaviour
{
	string DataSetName
	{
		get;
	}

	string DataSetPath
	{
		get;
	}

	bool SetDataSetPath(string dataSetPath);
}
