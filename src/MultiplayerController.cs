using UnityEngine;
using System.Collections;

/// <summary>
/// Runs one game in turns: Player1Turn, then Intermission, PreRound2 and Player2Turn, ending in
/// EndGame. Single player goes straight from Player1Turn to EndGame. Other scripts reach this
/// through the static instance.
/// </summary>
public class MultiplayerController : MonoBehaviour 
{
	public static MultiplayerController instance;
	
	// Our multiplayer game state.
	public MultiplayerState mState = MultiplayerState.Player1Turn;
	
	// Player stats.
	public int player1Points;
	public int player2Points;
	public float player1Powerups;
	public float player2Powerups;
	
	// Mini-stats to figure out the player's accuracy as a percentage.
	public float shotsTaken;
	public float shotsMade;
	public float player1Accuracy;
	public float player2Accuracy;

	// Used to check if we're in intermission so we don't go to intermission twice.
	public bool intermission;
	
	// Our main timer before switching our game state.
	public float timeTillNextState = 30f;
	
	// How much time each player has before moving on to their successor (or the game ends).
	public float player1Time = 45f;
	public float player2Time = 45f;
	
	// Used to hold the direction the player swipes.
	public Vector3 ballVector;
	
	// Controls the force we add to the ball upon release.
	public float swipeForce = 5f;

	// Are we currently spawning a new ball?
	private bool spawningNewBall;
	
	// Our ball prefab - must reference the prefab to re-create a new ball.
	public GameObject ballPrefab;
	
	// Our current ball game object that changes as we shoot.
	private GameObject currentBall;
	
	// Where we spawn our ball in the world.
	public Transform ballSpawn;
	
	// Reference to our goalie script - we'll give him positions to walk towards
	// right after we shoot.
	public MultiplayerGoalie goalie;
	
	// Cheer Sound
	public AudioClip crowdCheersSound;
	
	// Airhorn Sound
	public AudioClip airHornSound;
	
	// The prefab that instantiates our powerups.
	public GameObject powerupPrefab;
	
	// Whether or not we're currently in megaball powerup mode or
	// in freezeball mode.
	private bool megaBallPowerup = false;
	private bool nextBallIsFreezeBall = false;
	private int freezeBallsLeft = 0;
	
	// Used to alternate between the two powerups.
	public bool lastPowerupWasTime = false;
	
	// Spawn a powerup every _ seconds.
	private float nextPowerup = 5f;
	
	// Fireball SFX
	public AudioClip fireBallSound;
	
	// HUD Objects:
	public UILabel scoreLabel;
	public UILabel timerLabel;
	
	// HUD Animations:
	public GameObject alarmClock;
	public GameObject introAnimation;
	public GameObject hudSoccerBall;
	
	// HUD Audio Effects:
	public AudioSource tickTockAudio;
	
	// HUD Powerup FX:
	public GameObject firePlasma;
	public GameObject icePlasma;
	
	public enum MultiplayerState
	{
		PreGame1 = 0,
		Player1Turn,
		Intermission,
		PreRound2,
		Player2Turn,
		EndGame
	}

	private void Start()
	{
		// Set before anything else, because powerups and balls created later read this static
		// instance.
		instance = this;
		ResetBall();
		StartHUD();
		
		// Plays the intro only when a tracker is already known. Otherwise FoundTracker starts it
		// later.
		if(MainController.instance.knownTrackers.Count > 0)
		{
			introAnimation.animation.Play();	
		}
	}
	
	private void OnEnable()
	{
		FingerGestures.OnDragMove += OnDragMove;
        FingerGestures.OnDragEnd += OnDragEnd;
	}
	
	private void OnDisable()
	{
		FingerGestures.OnDragMove -= OnDragMove;
        FingerGestures.OnDragEnd -= OnDragEnd;
	}
	
	private void OnDragMove(Vector2 _fingerPos, Vector2 _delta)
	{
		// We use the camera's right/forward values to create our forces.
		Vector3 rightForce = Camera.main.transform.right;
        Vector3 forwardForce = Camera.main.transform.forward;
         
        // How much is the user swiping?
        float swipeLength = _delta.magnitude;
        
        // Normalize the gesture vector.
        _delta.Normalize();
		
		// Scale factors on the gesture vector.
        rightForce *= _delta.x * 75f;
        // Each axis is scaled by 75 after normalizing, so the swipe length does not change
        // horizontal strength; it only sets the lift.
        forwardForce *= _delta.y * 75f;
         
        // Compute final velocity direction.
        ballVector = rightForce + forwardForce;
		// Lift comes from the raw swipe length: a 40-pixel delta gives y = 5.
		ballVector.y = swipeLength / 8f;
	}
	
	private void OnDragEnd(Vector2 _fingerPos)
	{
		// Make sure they're not finishing a gesture too fast
		// after spawning a new ball, we don't want them to move it
		// if they're still touching.
		if(spawningNewBall || mState == MultiplayerState.PreGame1 || mState == MultiplayerState.PreRound2)
		{ return; }

		// Move forward a shot taken.
		shotsTaken++;

		// Finished swiping, apply our force vector.
		if(megaBallPowerup)
		{
			currentBall.GetComponent<MultiplayerBall>().MakeFireball();
			NGUITools.PlaySound(fireBallSound);
			// A fireball kicks 1.5 times harder: swipeForce 5 gives an impulse of 7.5 times
			// ballVector.
			currentBall.rigidbody.AddForce(ballVector * swipeForce * 1.5f, ForceMode.Impulse);
		}
		else
		{
			currentBall.rigidbody.AddForce(ballVector * swipeForce, ForceMode.Impulse);
		}
		if(nextBallIsFreezeBall)
		{
			// Each ice powerup covers three kicks; the glow is switched off after the last one.
			freezeBallsLeft--;
			currentBall.GetComponent<MultiplayerBall>().MakeIceball();
			
			if(freezeBallsLeft <= 0)
			{
				nextBallIsFreezeBall = false;
				icePlasma.SetActiveRecursively(false);
			}
		}

		// Start our ball HUD animation.
		hudSoccerBall.animation.Play();
		
		// Let's raycast our ball to see if it'll hit the goal.
		RaycastHit hit;
		// Uses the swipe direction, not the ball's real curved path, so the goalie reacts to a
		// straight-line guess.
		if(Physics.Raycast(new Ray(currentBall.transform.position, ballVector), out hit))
		{
			Debug.DrawLine(currentBall.transform.position, hit.point, Color.cyan, 5);
			// Is the ray hitting our goal? Are we shooting at it?
			if(hit.collider.tag == "Goal")
			{
				goalie.BallIncoming(hit.point);
			}
		}
		
		// Reset our ball
		StartCoroutine("NewBallCooldown");
	}

	private void Update ()
	{
		// Manage HUD Elements
		ManageHUD();

		
		// Spawn a new ball if we have none.
		if(currentBall == null)
		{
			ResetBall();
		}

		// We don't want the clock to be stopped if we're in the pre-game animations.
		if(mState != MultiplayerState.PreGame1 && mState != MultiplayerState.PreRound2)
		{
			// Move towards our time.
			if(MainController.instance.cState != MainController.GameState.Pause)
			{
				// While the main controller is paused, both the turn clock and the powerup clock
				// stand still.
				if(timeTillNextState > 0 && mState != MultiplayerState.PreGame1 && mState != MultiplayerState.PreRound2)
				{
					timeTillNextState -= Time.deltaTime;
					nextPowerup -= Time.deltaTime;
				}
			}
			// Checked outside the pause test, so a state change can still happen during pause.
			// Intermission waits this way until SwitchStates is called with the timer at zero.
			if(timeTillNextState <= 0 && mState != MultiplayerState.PreGame1 && mState != MultiplayerState.PreRound2)
			{
				SwitchStates();
			}
		}
		
		// Spawn a powerup if we need too.
		if(nextPowerup <= 0)
		{
			// Spawn area is x in -35..34 and z in -90..89, because integer Random.Range leaves out
			// the upper bound.
			Vector3 spawnPos = new Vector3(Random.Range(-35, 35), 0f, Random.Range(-90, 90));
			Instantiate(powerupPrefab, spawnPos, Quaternion.identity);
			nextPowerup = 5f;
		}
	}
	
	private void StartHUD()
	{
		scoreLabel = GameObject.Find("M_Score").GetComponent<UILabel>();
		timerLabel = GameObject.Find("M_Timer").GetComponent<UILabel>();
		alarmClock = GameObject.Find("AlarmClock");
		introAnimation = GameObject.Find("OpeningAnimation");
		hudSoccerBall = GameObject.Find("HUD_Soccerball");
		firePlasma = GameObject.Find("FirePowerup");
		icePlasma = GameObject.Find("IcePowerup");
		firePlasma.SetActiveRecursively(false);
		icePlasma.SetActiveRecursively(false);
	}
	
	private void ManageHUD()
	{
		// Update shot counter.
		if(mState == MultiplayerState.Player1Turn)
		{
			scoreLabel.text = "Score: " + player1Points.ToString("F0");
		}
		else
		{
			scoreLabel.text = "Score: " + player2Points.ToString("F0");
		}
		
		// Update time counter.
		if(timeTillNextState > 20)
		{
			// These NGUI colour codes are put in front of the number: above 20 the default colour,
			// 10 to 20 yellow, below 10 red.
			timerLabel.text = "[-]";
		}
		if(timeTillNextState >= 10f && timeTillNextState <= 20f)
		{
			timerLabel.text = "[fff000]";
		}
		if(timeTillNextState < 10f)
		{
			timerLabel.text = "[ff0000]";
			
			// Play the alarm clock animation if we're close to running out of time.
			if(!alarmClock.animation.isPlaying && mState != MultiplayerState.Intermission && mState != MultiplayerState.PreGame1 && mState != MultiplayerState.PreRound2)
			{
				alarmClock.animation.Play();
				tickTockAudio.Play();
			}
		}
		else
		{
			if(alarmClock.animation.isPlaying)
			{
				alarmClock.animation.Stop();
				tickTockAudio.Stop();
				UISprite[] clockSprites = alarmClock.GetComponentsInChildren<UISprite>();
				foreach(UISprite singleSprite in clockSprites)
				{
					singleSprite.enabled = false;
					// Resets the clock sprites so only those named with "0" stay visible after the
					// alarm animation stops.
					if(singleSprite.name.Contains("0"))
					{ singleSprite.enabled = true; }
				}
			}
		}
		timerLabel.text += timeTillNextState.ToString("F0");
	}
	
	private void SwitchStates()
	{
		// Oops, we're already in intermission.
		if(intermission)
		{ return; }
		
		// Switch to pregame - player 1 turn.
		// Iterate to player 1 pregame.
		if(mState == MultiplayerState.PreGame1)
		{
			mState = MultiplayerState.Player1Turn;
		}
		else if(mState == MultiplayerState.Player1Turn)
		{
			// Count Accuracy.
			player1Accuracy = shotsTaken > 0 ? (shotsMade / shotsTaken) * 100 : 0f;
			NGUITools.PlaySound(airHornSound);
			
			// Check for single player mode and end the game if we are.
			if(MainController.instance.numPlayers == 1)
			{
				mState = MultiplayerState.EndGame;
				MainController.instance.SingleMultiPlayerGameOver(player1Points);	
			}
			else
			{
				// Oops, go into intermission.
				mState = MultiplayerState.Intermission;
				intermission = true;
				MainController.instance.MultiplayerIntermissionScreen.SetActiveRecursively(true);
				// Pausing here freezes the countdown until intermission is dismissed.
				MainController.instance.cState = MainController.GameState.Pause;
			}
		}
		else if(mState == MultiplayerState.Intermission)
		{
			// Continue to player 2 pregame.
			tickTockAudio.Stop();
			// timeTillNextState is reset here and again when Player2Turn starts, so the pre-round
			// countdown does not run down player 2's time.
			timeTillNextState = 45f;
			mState = MultiplayerState.PreRound2;
			introAnimation.animation.Play();
		}
		else if(mState == MultiplayerState.PreRound2)
		{
			// Continue to player 2 game.
			mState = MultiplayerState.Player2Turn;
			timeTillNextState = 45f;
			// Counters are cleared so player 2's accuracy starts from zero.
			shotsTaken = 0;
			shotsMade = 0;
			intermission = false;
			nextPowerup = 5f;
		}
		else if (mState == MultiplayerState.Player2Turn)
		{
			// Count Accuracy.
			player2Accuracy = shotsTaken > 0 ? (shotsMade / shotsTaken) * 100 : 0f;
			NGUITools.PlaySound(airHornSound);
			tickTockAudio.Stop();
			
			// Nothing left, game is over.
			intermission = true;
			mState = MultiplayerState.EndGame;
			MainController.instance.MultiPlayerGameOver(player1Points, player2Points);
		}
	}
	
	public void AddPowerup(string _type)
	{
		if(mState == MultiplayerState.Player1Turn)
		{
			// Powerups only count during a player's turn. Pickups in other states still apply
			// their effect but are not added to anyone's count.
			player1Powerups++;
		}
		if(mState == MultiplayerState.Player2Turn)
		{
			player2Powerups++;
		}
		
		if(_type == "Time")
		{
			if(mState == MultiplayerState.Player1Turn)
			{
				player1Time += 5;
			}
			if(mState == MultiplayerState.Player2Turn)
			{
				player2Time += 5;
			}
			// A time bonus adds 5 s to the live clock as well as to the player's time total.
			timeTillNextState += 5f;
		}
		else if(_type == "Mega")
		{
			StartCoroutine("MegaBall");
		}
		else if(_type == "Ice")
		{
			nextBallIsFreezeBall = true;
			// A new ice pickup resets the count to 3 instead of adding to it.
			freezeBallsLeft = 3;
			icePlasma.SetActiveRecursively(true);
		}
	}
	
	public void AddPoint()
	{
		shotsMade++;
		
		if(mState == MultiplayerState.Player1Turn)
		{
			player1Points++;
			// shotsTaken went up on the kick before the ball scored, so it is at least 1 and the
			// division is by a non-zero number.
			player1Accuracy = (shotsMade / shotsTaken) * 100;
		}
		if(mState == MultiplayerState.Player2Turn)
		{
			player2Points++;
			player2Accuracy = (shotsMade / shotsTaken) * 100;
		}
		NGUITools.PlaySound(crowdCheersSound);
		ResetBall();
	}
	
	private IEnumerator MegaBall()
	{
		megaBallPowerup = true;
		firePlasma.SetActiveRecursively(true);
		// A second Mega pickup starts another coroutine. The first one to finish ends fire mode
		// for both.
		yield return new WaitForSeconds(5);
		megaBallPowerup = false;
		firePlasma.SetActiveRecursively(false);
		StopCoroutine("MegaBall");
	}
	
	public IEnumerator NewBallCooldown()
	{
		spawningNewBall = true;
		yield return new WaitForSeconds(0.5f);
		ResetBall();
		spawningNewBall = false;
		
		StopCoroutine("NewBallCooldown");
	}
	
	public void ResetBall()
	{
		RaycastHit hit;
		// Casts down from 5 units above the spawn point to remove any ball still lying there
		// before a new one is made.
		Ray ray = new Ray(ballSpawn.position + Vector3.up * 5f, Vector3.down);
		if(Physics.Raycast(ray, out hit))
		{
			if(hit.collider.tag == "Ball")
			{
				Destroy(hit.collider.gameObject);
			}
		}
		currentBall = Instantiate(ballPrefab, ballSpawn.position, Quaternion.identity) as GameObject;
	}
	
	public void FoundTracker()
	{
		if(mState == MultiplayerState.PreGame1 || mState == MultiplayerState.PreRound2)
		{
			introAnimation.animation.Play();
		}
	}
	
	public void LostTracker()
	{
		if(mState == MultiplayerState.PreGame1 || mState == MultiplayerState.PreRound2)
		{
			introAnimation.animation.Stop();
		}
	}
}
