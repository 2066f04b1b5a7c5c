/*
 * Runs one ally each frame: with playerControlled it moves by the Joystick's direction, otherwise
 * behaviourType picks an AI routine, of which the goalie shuttles between two marker points. Start
 * must run first, since it finds the joystick, the goal and the PointA/PointB children that later
 * frames read. Holding the ball sets SinglePlayer's play state to Attacking each frame.
 */
using UnityEngine;

public class AllyPlayer : MonoBehaviour {
	
	public bool playerControlled = false;
	
	public BehaviourType behaviourType = BehaviourType.Goalie;

	public bool hasBall = false;
	
	public float movementSpeed = 1.0f;
	/// <summary>
	/// A goalie run spans lastAction to lastAction+actionTimer, so the first run ends at 1.5
	/// seconds of game time.
	/// </summary>
	private float lastAction = 0.5f;
	private float actionTimer = 1.0f;
	
	public Transform enemyGoal;

	
	private Joystick joystick;
	private Transform pointA, pointB;
	private float initialY, initialX;
	private bool runningBackwards = false;
	
	
	public enum BehaviourType {
		Player,
		Goalie,
		Rusher,
		Support
	}
	
	void Start() {
		joystick = GameObject.Find("Joystick").GetComponent<Joystick>();
		enemyGoal = GameObject.Find("EnemyGoal").transform;
		pointA = gameObject.transform.FindChild("PointA");
		pointB = gameObject.transform.FindChild("PointB");
		// Moving the markers to the player's parent keeps them fixed; as children they would move
		// with the goalie and the lerp between them would drift.
		pointA.transform.parent = gameObject.transform.parent;
		pointB.transform.parent = gameObject.transform.parent;
		initialY = pointA.position.y; 
		initialX = pointB.position.x;
	}
	
	void Update () {
		if (hasBall) 
			SinglePlayer.instance.cState = SinglePlayer.PlayState.Attacking;
		
		
		if (playerControlled) {
			PlayerInput();
		}
		else {
			AIInput();
		}
		
		if (playerControlled && hasBall)
			transform.LookAt(enemyGoal);
	}
	
	private void PlayerInput() {
		transform.position += (joystick.baseMovementDirection * movementSpeed);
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
		if (runningBackwards) {
			// Lerp clamps its fraction to 0..1, so the goalie rests at the run's end until a new
			// run is set.
			transform.position = Vector3.Lerp(pointA.position, pointB.position, (Time.time - lastAction) / actionTimer);			
		}
		else {
			transform.position = Vector3.Lerp(pointB.position, pointA.position, (Time.time - lastAction) / actionTimer);						
		}
		if (Time.time > lastAction + actionTimer) {

			// The marker just left becomes the next run's end, with z in 0..4.6 for PointA and
			// -4.6..0 for PointB, so the goalie alternates sides of z 0.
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
	}
	
	private void ManageSupport() {
	}
	
	public void PlayerControl(bool _playerControlled) {
		playerControlled = _playerControlled;
	}
}
