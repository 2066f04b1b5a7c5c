/*
 * Plays the penalty mode through MultiplayerController.instance, kicking with swipes that start at
 * screen point (480, 150), then checks balls, goals, powerups, turn states and the result screens.
 * StartGame(true) waits 3.2 s, so the intro has passed and the first turn is running. A Restart
 * between phases reloads from the prefs file, so saved records can be checked.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PenaltyTests : Play
{
	MultiplayerController Game { get { return MultiplayerController.instance; } }

	[Fact]
	public void StartWaitsForTheMarkerThenTheIntroStartsTheTurn()
	{
		Send("SetMultiPlayer");
		Send("StartGame");
		// Without the marker, the game waits paused in PreGame1 with the timer shown. Once the
		// marker is found, the 3.2 s intro leads into Player1Turn. Losing the marker afterwards
		// must freeze timeTillNextState.
		Wait(4);
		Assert.Equal(MainController.GameState.Pause, main.cState);
		Assert.True(Shown("PauseScreen") && Shown("M_Timer"));
		Assert.Equal(MultiplayerController.MultiplayerState.PreGame1, Game.mState);
		Marker("ImageTarget", true);
		Wait(3.2f);
		Assert.Equal(MainController.GameState.Play, main.cState);
		Assert.Equal(MultiplayerController.MultiplayerState.Player1Turn, Game.mState);
		Marker("ImageTarget", false);
		float left = Game.timeTillNextState;
		Wait(2);
		Assert.Equal(left, Game.timeTillNextState);
	}

	[Fact]
	public void AKickAtTheGoalScoresOnceWithACheer()
	{
		StartGame(true, "ana");
		GameObject kicked = GameObject.FindGameObjectWithTag("Ball");
		// Swipe(0, 200) ends at (480, 350), where the finger trail sits at the camera's depth. The
		// goalie's two destinations minus its own position sum to 40, to one decimal.
		Swipe(0, 200);
		Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(480, 350, -Mathf.Abs(Camera.main.transform.position.z))), Find("FingerTrail").transform.position);
		Assert.Equal(40, Game.goalie.leftDestination.position.x + Game.goalie.rightDestination.position.x - Game.goalie.transform.position.x, 1);
		// The kicked ball is the only ball at 0.4 s, and a new ball is out by 0.6 s. By 2 s the
		// goal has counted once at 100 accuracy and the crowd cheers. 13 s later the kicked ball
		// is destroyed.
		Wait(0.4f);
		Assert.Single(GameObject.FindGameObjectsWithTag("Ball"));
		Wait(0.2f);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Ball").Length);
		Wait(1.4f);
		Assert.Equal(1, Game.player1Points);
		Assert.Equal(100, Game.player1Accuracy);
		Assert.Contains("sound: crowd cheers", output.ToString());
		Assert.Equal("Score: 1", Find<UILabel>("M_Score").text);
		Wait(13);
		Assert.True(kicked == null);
	}

	[Fact]
	public void AFireballKicksHarderForFiveSeconds()
	{
		StartGame(true, "ana");
		Swipe(0, 200);
		// The normal kick speed is read right after the first swipe. After Mega, the newest tagged
		// ball is kicked at 1.5 times that speed, to two decimals, and the fire notice is gone 4.9
		// s later.
		float normal = GameObject.FindGameObjectWithTag("Ball").rigidbody.velocity.magnitude;
		Wait(1);
		Game.AddPowerup("Mega");
		Assert.True(Shown("FirePowerup"));
		GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
		GameObject ball = balls[balls.Length - 1];
		Swipe(0, 200);
		Assert.Equal(normal * 1.5f, ball.rigidbody.velocity.magnitude, 2);
		Assert.True(ball.GetComponent<MultiplayerBall>().isFireBall);
		Assert.Contains("sound: fireball kick", output.ToString());
		Wait(4.9f);
		Assert.False(Shown("FirePowerup"));
	}

	[Fact]
	public void ABallThatTouchesAPowerupTakesIt()
	{
		StartGame(true, "ana");
		main.gameObject.SendMessage("PowerupNotificationsCheckbox", true);
		// A powerup in the ball's path is taken: one powerup is counted, player1Time rises to 50,
		// more than 45 s remain in the turn, and the lightning is gone within 2 s.
		Object.Instantiate(Game.powerupPrefab, new Vector3(-10, 0, 0), Quaternion.identity);
		Wait(0.1f);
		Swipe(0, 200);
		Wait(0.5f);
		Assert.Equal(1, Game.player1Powerups);
		Assert.Equal(50, Game.player1Time);
		Assert.True(Game.timeTillNextState > 45);
		Assert.True(Find<UISprite>("BonusTimeNotice").enabled);
		Assert.Contains("sound: bonus time", output.ToString());
		Assert.True(Shown("Lightning"));
		Wait(2);
		Assert.False(Shown("Lightning"));
	}

	[Fact]
	public void IceBallsFreezeTheGoalieForFiveSeconds()
	{
		StartGame(true, "ana");
		Game.AddPowerup("Ice");
		MultiplayerGoalie goalie = Game.goalie;
		Swipe(0, 200);
		GameObject ball = GameObject.FindGameObjectWithTag("Ball");
		Wait(0.1f);
		// The ball is moved beside the goalie to force a hit. The ice ball freezes him, tints him
		// cyan with particles and a thud, and after 5 s he is white again.
		ball.transform.position = goalie.transform.position + new Vector3(-4, 2, 0);
		Wait(0.3f);
		Assert.True(goalie.isFrozen);
		Assert.Equal(Color.cyan, goalie.gameObject.GetComponentInChildren<SkinnedMeshRenderer>().material.color);
		Assert.True(Shown("FrozenParticles"));
		Assert.Contains("sound: thud", output.ToString());
		Wait(5);
		Assert.False(goalie.isFrozen);
		Assert.Equal(Color.white, goalie.gameObject.GetComponentInChildren<SkinnedMeshRenderer>().material.color);
	}

	[Fact]
	public void OnePlayersTurnEndsOnTheResultsForOne()
	{
		StartGame(true, "ana");
		Swipe(0, 200);
		// A single named player's 45 s turn ends the game on the one-player screen, which reports
		// the time as 00:45.
		Wait(45);
		Assert.Equal(MultiplayerController.MultiplayerState.EndGame, Game.mState);
		Assert.True(Shown("WinScreenMulti1") && !Shown("MultiGameHUD"));
		Assert.Equal("Great job, ANA!", Find<UILabel>("WinScreenMulti1_Name1").text);
		Assert.Equal("1", Find<UILabel>("WinScreenMulti1_Score1").text);
		Assert.Equal("100%", Find<UILabel>("WinScreenMulti1_Accuracy1").text);
		Assert.Equal("00:45", Find<UILabel>("WinScreenMulti1_Time1").text);
		Assert.Contains("sound: air horn", output.ToString());
	}

	[Fact]
	public void TwoPlayersTakeTurnsAndTheRecordsAreKept()
	{
		StartGame(true, "ana", "bea");
		Swipe(0, 200);
		// ANA kicks at once and again at 44 s; only the first kick scores, so her accuracy is 50%.
		// The intermission pauses the game until NextPlayerButton, then PreRound2 runs 3 s into
		// Player2Turn. BEA scores both kicks for 2 at 100%, takes the crown, and holds both
		// records after the restart.
		Wait(44);
		Swipe(0, 200);
		Wait(1.5f);
		Assert.Equal("BEA, it's your turn!\nPress Start to begin!", Find<UILabel>("IntermissionLabel").text);
		Assert.Equal(MainController.GameState.Pause, main.cState);
		Click("NextPlayerButton");
		Wait(0.5f);
		Assert.Equal(MultiplayerController.MultiplayerState.PreRound2, Game.mState);
		Wait(3);
		Assert.Equal(MultiplayerController.MultiplayerState.Player2Turn, Game.mState);
		Swipe(0, 200);
		Wait(1.5f);
		Swipe(0, 200);
		Wait(45);
		Assert.True(Shown("WinScreenMulti2"));
		Assert.Equal("BEA", Find<UILabel>("WinScreenMulti2_Name2").text);
		Assert.Equal("2", Find<UILabel>("WinScreenMulti2_Score2").text);
		Assert.Equal("50%", Find<UILabel>("WinScreenMulti2_Accuracy1").text);
		Assert.Equal("100%", Find<UILabel>("WinScreenMulti2_Accuracy2").text);
		Assert.True(Find<UISprite>("WinScreenMulti2_Crown2").enabled && !Find<UISprite>("WinScreenMulti2_Crown1").enabled);
		Restart();
		Assert.Equal(2, main.oldPlayerBestScore);
		Assert.Equal("BEA", main.playerBestScoreName);
		Assert.Equal(100, main.oldPlayerBestAccuracy);
		Assert.Equal("BEA", main.playerBestAccuracyName);
	}

	[Fact]
	public void AccuracyIsGoalsOverKicksAndZeroWithoutKicks()
	{
		StartGame(true, "ana");
		// One goal from two swipes gives 50. Zeroing timeTillNextState ends the turn, and a second
		// game with no kick must store 0 for player1BestAccuracy.
		Swipe(0, 200);
		Wait(1);
		Swipe(0, -200);
		Wait(1);
		Assert.Equal(50, Game.player1Accuracy);
		Game.timeTillNextState = 0;
		Wait(0.1f);
		Restart();
		StartGame(true, "ana");
		Game.timeTillNextState = 0;
		Wait(0.1f);
		Assert.Equal(0, main.player1BestAccuracy);
	}

	[Fact]
	public void TimeBonusesAlternateWithFireballsAndIce()
	{
		StartGame(true, "ana");
		string[] types = new string[4];
		for (int i = 0; i < 4; i++)
		{
			// With the seed set by Restart, four powerups spawned in a row alternate between a
			// time bonus and another type.
			Object p = Object.Instantiate(Game.powerupPrefab, new Vector3(0, 0, 80), Quaternion.identity);
			Wait(0.05f);
			types[i] = ((GameObject)p).GetComponent<MultiplayerPowerup>().powerupType.ToString();
		}
		Assert.Equal("TimeBonus", types[0]);
		Assert.NotEqual("TimeBonus", types[1]);
		Assert.Equal("TimeBonus", types[2]);
		Assert.NotEqual("TimeBonus", types[3]);
	}

	[Fact]
	public void TheTimerTurnsYellowThenRedWithTheAlarm()
	{
		StartGame(true, "ana");
		Assert.StartsWith("[-]", Find<UILabel>("M_Timer").text);
		// The label starts with a plain prefix. At 26 s it reads 19, since 45 - 26 = 19, under the
		// prefix in the expected text. By 36 s it has the red prefix, with the alarm and the
		// ticking playing.
		Wait(26);
		Assert.Equal("[fff000]19", Find<UILabel>("M_Timer").text);
		Wait(10);
		Assert.StartsWith("[ff0000]", Find<UILabel>("M_Timer").text);
		Assert.True(Find<Animation>("AlarmClock").isPlaying && Find<AudioSource>("TickTock").isPlaying);
	}
}
