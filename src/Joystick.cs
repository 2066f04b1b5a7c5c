/*
 * Turns finger drags into an on-screen thumb and a movement direction: drags move the thumb within
 * limits, release snaps it back to the centre, and Update publishes baseMovementDirection for
 * players to read. After a spell without dragging a hint hand animation plays, and the thumb turns
 * green while a PlayerTeam1 object owns InGameState_Script's ball.
 */
using UnityEngine;

public class Joystick : MonoBehaviour {
	
	public Transform joystickThumb;
	public float xDistanceLimit = 50, yDistanceLimit = 50;
	public Vector3 baseMovementDirection;
	private bool isDragging = false;
	
	private Vector3 startPos;
	private float snapTimeCache = 0;
	public GameObject animationHand;
	private float animationTimer = 5.0f;
	

	void OnEnable(){
		FingerGestures.OnFingerDragMove += OnDragMove;
		FingerGestures.OnFingerDragEnd += OnDragEnd;
		animationHand.SetActiveRecursively(false);
	}
	
	void OnDisable(){
		FingerGestures.OnFingerDragMove -= OnDragMove;
		FingerGestures.OnFingerDragEnd -= OnDragEnd;
	}
	
	private void OnDragMove(int _fingerNum, Vector2 fingerPos, Vector2 fingerDelta){
	
		if (animation.isPlaying || animationHand.active) {
			animation.Stop();
			animationHand.SetActiveRecursively(false);
		}
		
		isDragging = true;
		Vector3 fingerDeltaV3 = new Vector3(fingerDelta.x, fingerDelta.y, 0);
		joystickThumb.localPosition += fingerDeltaV3;
		 
		// Each axis is clamped on its own, so with the default limits of 50 the thumb stays in a
		// 100 by 100 square and may sit at a corner.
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
		animationTimer = 10.0f;
	}
	
	void Update() {
	
		if (!isDragging) {
			animationTimer -= Time.deltaTime;
			if (animationTimer <= 0.0f) {
				animationHand.SetActiveRecursively(true);
				animation.Play();
			}
			// Lerp clamps, so the thumb reaches the centre 0.1 s after release: released at (50,
			// -20), it is at (25, -10) after 0.05 s.
			joystickThumb.localPosition = Vector3.Lerp(startPos, Vector3.zero, (Time.time - snapTimeCache) / 0.1f);
		
		}
		
		// With no InGameState_Script instance the method returns early and baseMovementDirection
		// keeps its last value.
		if (InGameState_Script.instance == null) return;
		
		if (InGameState_Script.instance.sphere.owner != null) {
			if (InGameState_Script.instance.sphere.owner.CompareTag("PlayerTeam1")){
				joystickThumb.GetComponent<UISprite>().color = Color.green;
			}
			else {
				joystickThumb.GetComponent<UISprite>().color = Color.white;
			}
		}

		// y stays 0, so the joystick maps to movement on the field's ground, in x and z.
		Vector3 returnDir = new Vector3(0,0,0);
		// Dividing by the limits scales each axis to -1..1: a thumb at (25, -50) gives (0.5, 0,
		// -1).
		returnDir.x = joystickThumb.localPosition.x / xDistanceLimit;
		returnDir.z = joystickThumb.localPosition.y / yDistanceLimit;

		baseMovementDirection = returnDir;
			
	}
}
