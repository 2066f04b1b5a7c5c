using System.Runtime.CompilerServices;

/// <summary>
/// Adds MultiTarget initialization to the data-set trackable editor contract.
/// </summary>
public interface IEditorMultiTargetBehaviour : IEditorDataSetTrackableBehaviour, IEditorTrackableBehaviour
{
	void InitializeMultiTarget(MultiTarget multiTarget);
}
