/*
 * Runs a single-player soccer match driven by taps: enabling builds a fresh field and ball, finds
 * players by tag and subscribes to FingerGestures taps, and disabling unsubscribes and tears both
 * down. While attacking, a tap on an ally passes to it and a tap on a goal shoots there, while
 * enemy logic calls EnemyPassBall and EnemyShootForGoal. The four kick coroutines share
 * passingBall so only one kick flies at once. GainPoint scores for the attacking side and either
 * ends the game or swaps sides.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class SinglePlayer : MonoBehaviour 
{
	/// <summary>
	/// Attacking means the ally side has the ball and taps act; Defending means taps are ignored.
	/// </summary>
	public enum PlayState      {Attacking, Defending};
	
	/// <summary>
	/// Set in Start, which Unity runs after the first OnEnable, so it is still unset during the
	/// first StartNewGame.
	/// </summary>
	public static SinglePlayer instance;
	 public PlayState cState, lState;
	
	public bool currentlyPlaying = false;
	
	public int playerScore = 0, enemyScore = 0;
	public int pointsToWin = 10;
	
	public float gameTime = 0.0f;
	public float maxGameTimeSeconds = 300.0f;
	
	
	public GameObject soccerBall, soccerField;
	
	/// <summary>
	/// While true, any new pass or shot coroutine exits at once, so taps made during a flight are
	/// dropped.
	/// </summary>
	private bool passingBall = false;
	
	public GameObject allyGoalie;
	public GameObject enemyGoalie;
	public GameObject[] allyPlayers;
	public GameObject[] enemyPlayers;	
	
	public GameObject activePlayer;
	public GameObject activeEnemy;
	
	public GameObject soccerBallPrefab, soccerFieldPrefab;
	
	void Start ()
	{
		instance = this;
	}
	
	void OnEnable ()
	{
		//Do whatever start would normally do
		StartNewGame();
		
		FingerGestures.OnTap += OnTap;		
	}
	
	void OnDisable ()
	{
		FingerGestures.OnTap -= OnTap;
		// The field and ball were made in OnEnable, outside the level, so they go with it here.
		ResetValues();
	}
	
	/// <summary>
	/// Destroy is deferred to the end of the frame, so the field is first deactivated to keep its
	/// players out of the tag lookups of a new game. lState is left as it is.
	/// </summary>
	void ResetValues()
	{
		if(soccerBall != null)
		{
			Destroy(soccerBall);
		}
		if(soccerField != null)
		{
			soccerField.SetActiveRecursively(false);
			Destroy(soccerField);
		}
		
		cState = PlayState.Attacking;
		// A pass stopped with its object never clears the flag itself.
		passingBall = false;
		
		playerScore = 0;
		enemyScore = 0;
		
		gameTime = 0.0f;
	}
	
	void Update ()
	{
		if(currentlyPlaying)
		{
			gameTime += Time.deltaTime;
			// GameOver zeroes gameTime through ResetValues, so this fires once per limit and not
			// on every frame after it.
			if(gameTime >= maxGameTimeSeconds)
			{
				GameOver();
			}
		}
	}	
	
	private void OnTap( Vector2 fingerPos ) 
	{
		if(cState == PlayState.Defending)
		{
			return;
		}

		//check if a target was hit
	  	RaycastHit rayCastHit;
	  	if(!Physics.Raycast (Camera.main.ScreenPointToRay (fingerPos), out rayCastHit))
		{
			return;
		}
		
	  	// A GameObject has one tag, so at most one of these two branches runs per tap.
	  	if( rayCastHit.collider.CompareTag( "AllyPlayer" ) )
		{
			StartCoroutine(PassBallAlly(rayCastHit.collider.gameObject));
	  	}

	  	if( rayCastHit.collider.CompareTag( "Goal" ) )
	  	{
			StartCoroutine(ShootForGoal(rayCastHit.point));
	  	}
	}
	
	void StartNewGame()
	{
		// Drops any field and ball left from a previous game, and zeroes scores and time, before
		// the new ones are made.
		ResetValues();
		
		soccerField = Instantiate( soccerFieldPrefab, Vector3.zero, Quaternion.identity ) as GameObject;
		soccerBall = Instantiate( soccerBallPrefab, Vector3.zero, Quaternion.identity ) as GameObject;
		
		allyPlayers = GameObject.FindGameObjectsWithTag("AllyPlayer");
		enemyPlayers = GameObject.FindGameObjectsWithTag("EnemyPlayer");
		
		allyGoalie = GameObject.FindGameObjectWithTag("AllyGoalie");
		enemyGoalie = GameObject.FindGameObjectWithTag("EnemyGoalie");
		
		// Pointing activePlayer at the goalie first gives SetPlayerTo a current player to clear.
		activePlayer = allyGoalie;
		activeEnemy = enemyGoalie;
		
		SetPlayerTo(allyGoalie);
	}
	
	public void GainPoint()
	{
		// The point goes to the side that cState marks as attacking; for example, with pointsToWin
		// 10, a playerScore of 9 becomes 10 and GameOver runs instead of SwitchSides.
		if(cState == PlayState.Attacking)
		{
			playerScore++;
		}
		if(cState == PlayState.Defending)
		{
			enemyScore++;
		}
		
		if(playerScore >= pointsToWin || enemyScore >= pointsToWin)
		{
			GameOver();
		}
		else
		{
			SwitchSides();	
		}
	}
	
	void GameOver()
	{
		// Scores are reported before ResetValues zeroes them.
		MainController.instance.SinglePlayerGameOver(playerScore, enemyScore);
		ResetValues();
	}
	
	public void SwitchSides()
	{
		if(cState == PlayState.Attacking)
		{
			cState = PlayState.Defending;
		}
		else if(cState == PlayState.Defending)
		{
			cState = PlayState.Attacking;
		}
		
		// Control returns to the ally goalie, who gets the ball only when the new state is
		// Attacking.
		SetPlayerTo(allyGoalie);
	}
	
	void SetPlayerTo(GameObject _player)
	{
		// Clearing the old player first leaves only one ally controlled; when attacking, the ball
		// is parented at the origin of the new player's BallHolder child so it moves with that
		// player.
		activePlayer.GetComponent<AllyPlayer>().hasBall = false;
		activePlayer.GetComponent<AllyPlayer>().playerControlled = false;
		
		activePlayer = _player;
		if(cState == PlayState.Attacking)
		{	
			soccerBall.transform.parent = activePlayer.transform.FindChild("BallHolder");
			soccerBall.transform.localPosition = Vector3.zero;
		
			activePlayer.GetComponent<AllyPlayer>().hasBall = true;
		}
		
		activePlayer.GetComponent<AllyPlayer>().playerControlled = true;
		
	}
	public void EnemyPassBall(GameObject _player)
	{
		StartCoroutine(PassBallEnemy(_player));	
	}
	
	IEnumerator PassBallAlly (GameObject _player)
	{
		if(passingBall)
		{
			yield break;	
		}
		passingBall = true;		
		
		activePlayer.GetComponent<AllyPlayer>().hasBall = false;
		
		soccerBall.transform.parent = null;
		
		// Flight time is distance times 0.05, so a 20-unit pass takes 1 second; the same value is
		// given to KickBall and used for the wait.
		float kickDistance = Vector3.Distance(activePlayer.transform.position, _player.transform.position);
		bool doesArc = false;
		// Random.value lies between 0 and 1, so about half of all kicks arc.
		if(Random.value >= 0.5f)
		{
			doesArc = true;	
		}
		soccerBall.GetComponent<Ball>().KickBall(kickDistance * 0.05f, _player.transform.FindChild("BallHolder"), doesArc);
		
		yield return new WaitForSeconds(kickDistance * 0.05f);
		
		// After the wait, the ball is snapped onto the receiver's holder wherever its flight
		// ended.
		soccerBall.transform.parent = _player.transform.FindChild("BallHolder");
		soccerBall.transform.localPosition = Vector3.zero;
		
		activePlayer.GetComponent<AllyPlayer>().playerControlled = false;
		activePlayer = _player;
		activePlayer.GetComponent<AllyPlayer>().playerControlled = true;
		activePlayer.GetComponent<AllyPlayer>().hasBall = true;
		
		passingBall = false;
		
		StopCoroutine("PassBallAlly");
	}
	IEnumerator PassBallEnemy (GameObject _player)
	{
		if(passingBall)
		{
			yield break;
		}
		
		activeEnemy.GetComponent<EnemyPlayer>().hasBall = false;
		
		passingBall = true;
		
		soccerBall.transform.parent = null;
		
		float kickDistance = Vector3.Distance(activeEnemy.transform.position, _player.transform.position);
		bool doesArc = false;
		if(Random.value >= 0.5f)
		{
			doesArc = true;	
		}
		soccerBall.GetComponent<Ball>().KickBall(kickDistance * 0.05f, _player.transform.FindChild("BallHolder"), doesArc);
		yield return new WaitForSeconds(kickDistance * 0.05f);
		
		activeEnemy = _player;
		soccerBall.transform.parent = activeEnemy.transform.FindChild("BallHolder");
		soccerBall.transform.localPosition = Vector3.zero;
		
		activeEnemy.GetComponent<EnemyPlayer>().hasBall = true;
		
		passingBall = false;
		
		StopCoroutine("PassBallEnemy");
	}
	
	IEnumerator ShootForGoal (Vector3 _position)
	{
		if(passingBall)
		{
			yield break;	
		}
		passingBall = true;		
		
		activePlayer.GetComponent<AllyPlayer>().hasBall = false;
		
		soccerBall.transform.parent = null;
		
		float kickDistance = Vector3.Distance(activePlayer.transform.position, _position);
		bool doesArc = false;
		if(Random.value >= 0.5f)
		{
			doesArc = true;	
		}
		soccerBall.GetComponent<Ball>().ShootGoal(kickDistance * 0.05f, _position, doesArc);
		
		yield return new WaitForSeconds(kickDistance * 0.05f);
		
		// After a shot, the enemy goalie takes the ball and control returns to the ally goalie;
		// cState is not changed here.
		soccerBall.transform.parent = enemyGoalie.transform.FindChild("BallHolder");
		soccerBall.transform.localPosition = Vector3.zero;
		
		activePlayer.GetComponent<AllyPlayer>().playerControlled = false;
		activePlayer = allyGoalie;
		activePlayer.GetComponent<AllyPlayer>().playerControlled = true;
		enemyGoalie.GetComponent<EnemyPlayer>().hasBall = true;
		activeEnemy = enemyGoalie;
		
		passingBall = false;
		
		StopCoroutine("ShootForGoal");
	}
	public void EnemyShootForGoal (Vector3 _position)
	{
		StartCoroutine(ShootForGoalEnemy(_position));
	}
	IEnumerator ShootForGoalEnemy (Vector3 _position)
	{
		if(passingBall)
		{
			yield break;
		}
		
		activeEnemy.GetComponent<EnemyPlayer>().hasBall = false;
		
		passingBall = true;
		
		float kickDistance = Vector3.Distance(activeEnemy.transform.position, _position);
		bool doesArc = false;
		if(Random.value >= 0.5f)
		{
			doesArc = true;	
		}
		
		soccerBall.transform.parent = null;
		
		soccerBall.GetComponent<Ball>().ShootGoal(kickDistance * 0.05f, _position, doesArc);
		yield return new WaitForSeconds(kickDistance * 0.05f);
		
		soccerBall.transform.parent = allyGoalie.transform.FindChild("BallHolder");
		soccerBall.transform.localPosition = Vector3.zero;
		
		activeEnemy = enemyGoalie;
		activePlayer = allyGoalie;
		
		activePlayer.GetComponent<AllyPlayer>().playerControlled = true;
		
		activePlayer.GetComponent<AllyPlayer>().hasBall = true;
		passingBall = false;
		StopCoroutine("ShootForGoalEnemy");
	}
}
