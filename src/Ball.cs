/*
 * While the ball has no parent, moves it from where it was kicked toward a target over travelTime,
 * on a straight line or a sine arc. KickBall and ShootGoal each restart that flight from the
 * ball's current position.
 */
using UnityEngine;

public class Ball : MonoBehaviour {
	
	private float travelTime;
	private float startTime;
	private Vector3 startPos;
	private Transform endPos;
	private bool arcKick;
	private float trajectoryHeight;
	private Transform soccerGoalShotPoint;
	
	void Start() {
		soccerGoalShotPoint = GameObject.Find("SoccerGoalShotPoint").transform;
	}
	
	void Update () {
		if (transform.parent == null) {
			if (arcKick) {
		        Vector3 arcPosition = Vector3.Lerp(startPos, endPos.position, (Time.time - startTime) / travelTime);
				// Height peaks halfway at 2×travelTime: a 1.5 s kick rises 3 units at 0.75 s, and
				// the clamp gives 0 after landing.
				arcPosition.y += trajectoryHeight * Mathf.Sin (Mathf.Clamp01((Time.time - startTime) / travelTime) * Mathf.PI);
		        transform.position = arcPosition;
			} else {
		        transform.position = Vector3.Lerp(startPos, endPos.position, (Time.time - startTime) / travelTime);
			}
		}
	}
	
	public void KickBall(float _travelTime, Transform _endPos, bool _arcKick) {
		travelTime = _travelTime;
		startTime = Time.time;
		startPos = transform.position;
		endPos = _endPos;
		arcKick = _arcKick;
		trajectoryHeight = _travelTime * 2;
	}
	
	public void ShootGoal(float _travelTime, Vector3 _endPos, bool _arcKick) {
		travelTime = _travelTime;
		startTime = Time.time;
		startPos = transform.position;
		endPos = soccerGoalShotPoint;
		// The flight follows a Transform, so the shared shot point is moved to the target.
		endPos.position = _endPos;
		arcKick = _arcKick;
		trajectoryHeight = _travelTime * 2;
	}
}
