using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the keeper back and forth between the left and right points. It lerps over a time in
/// seconds equal to distance divided by initialMoveSpeed, so the pace along the path stays the
/// same.
/// </summary>
public class MultiplayerGoalie : MonoBehaviour 
{
	// Our initial move speed.
	private float initialMoveSpeed;
	
	// Time we last received a swap request.
	private float lastSwapTime;

	// Left or right?
	public bool runningBack = false;
	
	// Is the goalie frozen?
	public bool isFrozen = false;
	
	// Our move speed and animation speed.
	public float moveSpeed = 5f;
	public float animationSpeed = 5f;
	
	// Holds our left and right start positions.
	public Transform leftPoint;
	public Transform rightPoint;
	
	// Holds our left and right destinations.
	public Transform leftDestination;
	public Transform rightDestination;
	
	// Particles sent off when the goalie is hit with an ice ball.
	public GameObject frozenParticles;
	
	// SFX - goalie collision.
	public AudioClip ballHitSound;

	private void Start ()
	{
		// Make sure our particles are disabled.
		frozenParticles.SetActiveRecursively(false);
		
		// Copy our speed to a master variable.
		initialMoveSpeed = moveSpeed;
		
		// Start
		lastSwapTime = Time.time;
		runningBack = !runningBack;
		leftDestination.position = new Vector3(leftPoint.position.x, 0f, Random.Range(0, leftPoint.position.z));
		rightDestination.position = new Vector3(rightPoint.position.x, 0f, Random.Range(0, rightPoint.position.z));
		// Despite its name, moveSpeed holds the travel time in seconds: a distance of 20 with
		// initialMoveSpeed 5 takes 4 s.
		moveSpeed = Vector3.Distance(leftDestination.position, rightDestination.position) / initialMoveSpeed;
	}
	
	private void Update ()
	{
		// If we're frozen, lerp in really slow.
		if(isFrozen == true)
		{
			if(runningBack)
			{
				// When frozen, the lerp runs at a quarter of the pace, and so does the end test
				// below.
				transform.position = Vector3.Lerp(leftDestination.position, rightDestination.position, ((Time.time - lastSwapTime) / moveSpeed) * 0.25f);
			}
			else
			{
				transform.position = Vector3.Lerp(rightDestination.position, leftDestination.position, ((Time.time - lastSwapTime) / moveSpeed) * 0.25f);
			}
		}
		else
		{
			// Lerp us normally.
			if(runningBack)
			{
				transform.position = Vector3.Lerp(leftDestination.position, rightDestination.position, ((Time.time - lastSwapTime) / moveSpeed));
			}
			else
			{
				transform.position = Vector3.Lerp(rightDestination.position, leftDestination.position, ((Time.time - lastSwapTime) / moveSpeed));
			}
		}

		// Check if we've met our destination.
		if(((Time.time - lastSwapTime) / moveSpeed) * (isFrozen ? 0.25f : 1f) >= 1)
		{
			lastSwapTime = Time.time;
			runningBack = !runningBack;
			
			// Setup destinations.
			if(!runningBack)
			{
				leftDestination.position = new Vector3(leftPoint.position.x, 0f, Random.Range(0, leftPoint.position.z));
				// The new leg starts where the keeper stands, so he does not jump. Only the far
				// end gets a new random z.
				rightDestination.position = transform.position;
			}
			if(runningBack)
			{
				rightDestination.position = new Vector3(rightPoint.position.x, 0f, Random.Range(0, rightPoint.position.z));
				leftDestination.position = transform.position;
			}
			moveSpeed = Vector3.Distance(leftDestination.position, rightDestination.position) / initialMoveSpeed;
		
			// Reverse animation.
			if(runningBack)
			{
				// The same clip is used both ways: positive speed plays it forward, negative plays
				// it backward.
				animation["portero_guardia_izquierda"].speed = 1.5f;
			}
			else
			{
				animation["portero_guardia_izquierda"].speed = -1.5f;
			}
			
			if(isFrozen == true)
			{
				animation["portero_guardia_izquierda"].speed = 0.25f;
				if(!runningBack) animation["portero_guardia_izquierda"].speed = -0.25f;
			}
		}
	}
	
	public void BallIncoming(Vector3 _pos)
	{
		// Clear the Y value.
		_pos.y = 0f;
		
		// Determine direction.
		if(_pos.z < transform.position.z)
		{
			runningBack = false;
		}
		else if(_pos.z >= transform.position.z)
		{
			runningBack = true;
		}
		
		lastSwapTime = Time.time;

		// Setup destinations.
		if(!runningBack)
		{
			// The predicted hit point becomes the target of a fresh lerp that starts now from the
			// current position.
			leftDestination.position = _pos;
			rightDestination.position = transform.position;
		}
		if(runningBack)
		{
			rightDestination.position = _pos;
			leftDestination.position = transform.position;
		}
		moveSpeed = Vector3.Distance(leftDestination.position, rightDestination.position) / initialMoveSpeed;

		// Reverse animation.
		if(runningBack)
		{
			animation["portero_guardia_izquierda"].speed = 1.5f;
		}
		else
		{
			animation["portero_guardia_izquierda"].speed = -1.5f;
		}
	}
	
	private void OnCollisionEnter (Collision _col)
	{
		if(_col.collider.tag == "Ball")
		{
			_col.rigidbody.AddForce(_col.collider.transform.forward * -3f, ForceMode.Impulse);
			NGUITools.PlaySound(ballHitSound);
		}
	}
	
	private void SlowDown()
	{
		// Stopping first makes a second ice hit restart the full 5 s freeze instead of running two
		// timers.
		if(isFrozen)
		{
			StopCoroutine("FrozenGoalie");
		}
		StartCoroutine("FrozenGoalie");
	}
	
	private IEnumerator FrozenGoalie()
	{
		isFrozen = true;
		SkinnedMeshRenderer goalieRend = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
		goalieRend.material.color = Color.cyan;
		frozenParticles.SetActiveRecursively(true);
		yield return new WaitForSeconds(5);
		frozenParticles.SetActiveRecursively(false);
		goalieRend = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
		goalieRend.material.color = Color.white;
		isFrozen = false;
		StopCoroutine("FrozenGoalie");
	}
}
