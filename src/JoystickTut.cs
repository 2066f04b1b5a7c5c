/*
 * Uses the same drag, clamp and snap-back thumb as Joystick, without the hint or ball colour, but
 * maps the thumb to x and y and moves exampleObjToMove by it each frame.
 */
using UnityEngine;

public class JoystickTut : MonoBehaviour {
	
	public Transform joystickThumb;
	public Transform exampleObjToMove;
	public float xDistanceLimit = 50, yDistanceLimit = 50;
	public Vector3 baseMovementDirection;
	private bool isDragging = false;
	
	private Vector3 startPos;
	private float snapTimeCache = 0;
	


	void OnEnable(){
	
		FingerGestures.OnFingerDragMove += OnDragMove;
		FingerGestures.OnFingerDragEnd += OnDragEnd;
	}
	
	void OnDisable(){
		FingerGestures.OnFingerDragMove -= OnDragMove;
		FingerGestures.OnFingerDragEnd -= OnDragEnd;
	}
	
	private void OnDragMove(int _fingerNum, Vector2 fingerPos, Vector2 fingerDelta){
		isDragging = true;
		Vector3 fingerDeltaV3 = new Vector3(fingerDelta.x, fingerDelta.y, 0);
		joystickThumb.localPosition += fingerDeltaV3;
		 
		if (joystickThumb.localPosition.x > xDistanceLimit)
			joystickThumb.localPosition = new Vector3(xDistanceLimit, joystickThumb.localPosition.y, 0);
		if (joystickThumb.localPosition.x < -xDistanceLimit)
			joystickThumb.localPosition = new Vector3(-xDistanceLimit, joystickThumb.localPosition.y, 0);
		
		if (joystickThumb.localPosition.y > yDistanceLimit)
			joystickThumb.localPosition = new Vector3(joystickThumb.localPosition.x, yDistanceLimit, 0);
		if (joystickThumb.localPosition.y < -yDistanceLimit)
			joystickThumb.localPosition = new Vector3(joystickThumb.localPosition.x, -yDistanceLimit, 0);
		
			
	}
	
	private void OnDragEnd(int _fingerNum, Vector2 fingerPos){
		isDragging = false;
		
		/// snap back to origin
		startPos = joystickThumb.localPosition;
		snapTimeCache = Time.time;
		
	}
	
	void Update() {

		// Before any release startPos and snapTimeCache are zero, so while not dragging the thumb
		// is held at the centre.
		if (!isDragging) 
			joystickThumb.localPosition = Vector3.Lerp(startPos, Vector3.zero, (Time.time - snapTimeCache) / 0.1f);
		
			
		
		Vector3 returnDir = new Vector3(0,0,0);
		returnDir.x = joystickThumb.localPosition.x / xDistanceLimit;
		returnDir.y = joystickThumb.localPosition.y / yDistanceLimit;

		baseMovementDirection = returnDir;
		
		// A full tilt moves the object 0.01 units per frame: a thumb at (50, 25) gives (1, 0.5, 0)
		// and a step of (0.01, 0.005, 0).
		exampleObjToMove.position += returnDir * 0.01f;
	}
}
