// Stand-in for the third-party soccer game kit that InGameState_Script, Player_Script and Sphere come
// from: the members that the game's scripts call, each keeping what it is told.
using UnityEngine;

public class InGameState_Script : MonoBehaviour
{
	public static InGameState_Script instance;
	public GameObject[] players;
	public float nextPowerupTimer;
	public Sphere sphere;

	void Start()
	{
		instance = this;
	}
}

public class Sphere : MonoBehaviour
{
	// The player that has the ball, or null.
	public GameObject owner;
}

// Records the boosts that a pickup gives this player.
public class Player_Script : MonoBehaviour
{
	public bool speedPowerup, kickPowerup, ballPowerup, megaBall;

	public void MegaBallMe() { megaBall = true; }
	void SetSpeedPowerup() { speedPowerup = true; }
	void SetKickPowerup() { kickPowerup = true; }
	void SetBallPowerup() { ballPowerup = true; }
}
