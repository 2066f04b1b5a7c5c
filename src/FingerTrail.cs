/*
 * Moves this object under the dragging finger by turning each drag position from screen to world
 * through uiCam. The handlers are hooked to FingerGestures only while the component is enabled.
 */
using UnityEngine;

public class FingerTrail : MonoBehaviour {
	
	public GameObject trailObject;
	public Camera uiCam;
	private float distToCamera;
	
	void OnEnable(){
		FingerGestures.OnDragBegin += OnDragBegin;
		FingerGestures.OnDragMove += OnDragMove;
		FingerGestures.OnDragEnd += OnDragEnd;
		
		// The depth is measured once on enable, so later depth changes of the object or camera are
		// not picked up.
		distToCamera = Mathf.Abs(transform.position.z - uiCam.transform.position.z);
	}
	
	void OnDisable(){
		FingerGestures.OnDragBegin -= OnDragBegin;
		FingerGestures.OnDragMove -= OnDragMove;
		FingerGestures.OnDragEnd -= OnDragEnd;
	}
	
	void Update () {

	}
	
	private void OnDragBegin(Vector2 _fingerPos, Vector2 _startPos)
	{
		Vector3 screenPoint = uiCam.ScreenToWorldPoint(new Vector3(_fingerPos.x, _fingerPos.y, -distToCamera));
		transform.position = screenPoint;
	}
	
	private void OnDragMove(Vector2 _fingerPos, Vector2 _swipeDelta)
	{
		Vector3 screenPoint = uiCam.ScreenToWorldPoint(new Vector3(_fingerPos.x, _fingerPos.y, -distToCamera));
		transform.position = screenPoint;
	}
	
	private void OnDragEnd(Vector2 _fingerPos)
	{
	}
}
