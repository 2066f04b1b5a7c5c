/*
 * Runs the opposing side's AI each frame by behaviourType. The goalie shuttles between two
 * detached markers like the ally goalie; when it gains the ball it starts GoalieBallThrow, which
 * walks it out, passes to the nearest entry of SinglePlayer's enemyPlayers and walks it back. A
 * rusher holding the ball when a run ends shoots, passes or runs on to a new random point. Start
 * must run first, as it finds PlayerGoal and the markers.
 */
using UnityEngine;
using System.Collections;

public class EnemyPlayer : MonoBehaviour {
	
	public BehaviourType behaviourType;
	public bool hasBall = false;
	/// <summary>
	/// hasBallFrame holds last frame's hasBall, so the goalie reacts once to each gain of the ball
	/// rather than every frame.
	/// </summary>
	private bool hasBallFrame = false;
	
	public float movementSpeed = 1.0f;
	private float lastAction = 0.5f;
	private float actionTimer = 1.0f;
	
	public Transform enemyGoal;

	private Transform pointA, pointB;
	private float initialY, initialX;
	private bool runningBackwards = false;
	
	
	public enum BehaviourType {
		Goalie,
		Rusher,
		Support
	}
	
	void Start() {
		enemyGoal = GameObject.Find("PlayerGoal").transform;
		pointA = gameObject.transform.FindChild("PointA");
		pointB = gameObject.transform.FindChild("PointB");
		pointA.transform.parent = gameObject.transform.parent;
		pointB.transform.parent = gameObject.transform.parent;
		initialY = pointA.position.y; 
		initialX = pointB.position.x;
	}
	
	void Update () {	
		AIInput();
		if (hasBall)
			transform.LookAt(enemyGoal);
	}
	
	private void AIInput() {
		if (behaviourType == BehaviourType.Goalie)
			ManageGoalie();
		if (behaviourType == BehaviourType.Rusher)
			ManageRusher();
		if (behaviourType == BehaviourType.Support)
			ManageSupport();
	}
	
	private void ManageGoalie() {

		if (hasBall != hasBallFrame){
			if(hasBall){
				StartCoroutine("GoalieBallThrow");
				SinglePlayer.instance.cState = SinglePlayer.PlayState.Defending;
			}
			
			
			hasBallFrame = hasBall;
		}

		if (runningBackwards) {
			transform.position = Vector3.Lerp(pointA.position, pointB.position, (Time.time - lastAction) / actionTimer);			
		}
		else {
			transform.position = Vector3.Lerp(pointB.position, pointA.position, (Time.time - lastAction) / actionTimer);						
		}

		// While holding the ball the goalie follows the run GoalieBallThrow set but picks no new
		// one; the coroutine clears hasBall when done.
		if (hasBall) return;
		
		
		if (Time.time > lastAction + actionTimer) {

			if (runningBackwards) {
				pointA.position = new Vector3(initialX, initialY, Random.Range(0.0f, 4.6f));
			}		
			if (!runningBackwards) {
				pointB.position = new Vector3(initialX, initialY, Random.Range(-4.6f, 0.0f));
			}
			
			runningBackwards = !runningBackwards;
	
			actionTimer = Random.Range(1.0f, 1.5f);				
			lastAction = Time.time;
		}
	}
	
	private void ManageRusher() {
		transform.position = Vector3.Lerp(pointA.position, pointB.position, (Time.time - lastAction) / actionTimer);
		// The rusher acts only when a run has ended and it holds the ball; without it the clamped
		// lerp leaves it resting at PointB.
		if (Time.time > lastAction + actionTimer) {
		
			if (hasBall) {
				lastAction = Time.time;
				// The next run goes from where he stands, as he stays put for a pass or shot.
				pointA.position = gameObject.transform.position;
				
				/// randomize goal to target
				Vector3 randomGoalPoint = new Vector3(Random.Range(enemyGoal.transform.position.x-4.5f, enemyGoal.transform.position.x+4.5f), Random.Range(enemyGoal.transform.position.y-1.5f, enemyGoal.transform.position.y+1.5f),Random.Range(enemyGoal.transform.position.z-2f, enemyGoal.transform.position.z+2f));
				/// close enough to goal? try to shoot
				if (Vector3.Distance(enemyGoal.transform.position, gameObject.transform.position) < gameObject.transform.localScale.x*11) {
					Debug.LogWarning("SHOOT FOR GOAL");
					SinglePlayer.instance.EnemyShootForGoal(randomGoalPoint);
					return;
				}		
				
				foreach(GameObject teamMate in SinglePlayer.instance.allyPlayers){
					Debug.LogWarning("PASS");
					/// an opposing player close by? pass
					if (Vector3.Distance(transform.position, teamMate.transform.position) < gameObject.transform.localScale.x*5) {
						SinglePlayer.instance.EnemyPassBall(SinglePlayer.instance.enemyPlayers[Random.Range(0, SinglePlayer.instance.enemyPlayers.Length)]);
						return;
					}
				}
				/// nothing near? pick at random
				switch(Random.Range(0,4)) {
					case 0:
						Debug.LogWarning("PASS RANDOM");
						SinglePlayer.instance.EnemyPassBall(SinglePlayer.instance.enemyPlayers[Random.Range(0, SinglePlayer.instance.enemyPlayers.Length)]);
						break;
					case 1:
						Debug.LogWarning("SHOOT GOAL RANDOM");
						SinglePlayer.instance.EnemyShootForGoal(randomGoalPoint);
						break;
				}
			
				// It ends at a random point with y 0 and z in -23..23.
				pointB.position = new Vector3(Random.Range(enemyGoal.transform.position.x-2, gameObject.transform.position.x+2), 0, Random.Range(-23, 23));									
				// Run time grows with length: a 20-unit run lasts 2 to 3 seconds.
				actionTimer = Random.Range(0.1f, 0.15f) * Vector3.Distance(pointA.position, pointB.position);		
			}
		}
	}
	
	private IEnumerator GoalieBallThrow() {
		
		
		// Whichever marker ends the current run gets (23, initialY, 0), so for one second the
		// goalie walks from where it caught the ball to that point.
		if (!runningBackwards) {
			pointA.position = new Vector3(23, initialY, 0);
			pointB.position = gameObject.transform.position;
		}
		if (runningBackwards) {
			pointA.position = gameObject.transform.position;
			pointB.position = new Vector3(23, initialY, 0);
		}
		lastAction = Time.time;
		actionTimer = 1.0f;
		yield return new WaitForSeconds(2.0f);
		
		// A closestDistance of 0 means no candidate yet, so the first player is taken and later
		// ones replace it only when nearer.
		float closestDistance = 0;
		GameObject closestPlayer = null;
		foreach(GameObject go in SinglePlayer.instance.enemyPlayers) {
			if (closestDistance == 0 || 
				Vector3.Distance(transform.position, go.transform.position) < closestDistance) {
				
				closestDistance = Vector3.Distance(transform.position, go.transform.position);
				closestPlayer = go;
			}
			
		}
		
		
		SinglePlayer.instance.EnemyPassBall(closestPlayer);
		yield return new WaitForSeconds(0.5f);
		// Flipping direction with the markers unchanged sends the goalie back from the throw point
		// to where it caught the ball.
		runningBackwards = !runningBackwards;
		lastAction = Time.time;
		hasBall = false;
	
		
		StopCoroutine("GoalieBallThrow");
	}
	
	
	private void ManageSupport() {
	}
}
