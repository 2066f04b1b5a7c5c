/// <summary>
/// Callback contract for TargetFinder cloud recognition: initialization, init and update errors,
/// scanning on/off changes, and each new search result are reported through these methods.
/// </summary>
public interface ICloudRecoEventHandler
{
	/// <summary>
	/// Called when cloud behaviour got initialized.
	/// This method is called when <code>TargetFinder.StartInit()</code> is called
	/// </summary>
	void OnInitialized();
	
	/// <summary>
	/// Called when cloud behaviour initialization error occurred
	/// </summary>
	/// <param name="initError">Error code for error occurred</param>
	void OnInitError(TargetFinder.InitState initError);
	
	/// <summary>
	/// Called when cloud behaviour update error occurred
	/// </summary>
	/// <param name="updateError">Error code for error occurred</param>
	void OnUpdateError(TargetFinder.UpdateState updateError);
	
	/// <summary>
	/// Called when cloud behaviour state changed
	/// This method is called when <code>TargetFinder.EnableTracking</code> or <code>TargetFinder.Stop</code> is called.
	/// </summary>
	/// <param name="scanning">Flag indicating if it is now scanning</param>
	void OnStateChanged(bool scanning);
	
	/// <summary>
	/// Called when a new search result is available
	/// </summary>
	/// <param name="targetSearchResult">Found target search result</param>
	void OnNewSearchResult(TargetFinder.TargetSearchResult targetSearchResult);
}
