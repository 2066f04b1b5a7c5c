/// <summary>
/// Editor-side data set trackable that can be initialized from a MultiTarget.
/// </summary>
public interface IEditorMultiTargetBehaviour : IEditorDataSetTrackableBehaviour
{
	void InitializeMultiTarget(MultiTarget multiTarget);
}
