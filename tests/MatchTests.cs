/*
 * Plays the single-player match through taps, drags and direct calls on SinglePlayer.instance,
 * then checks ball holders, scores, play states and the HUD. The helpers read live scene objects:
 * Holder is the BallHolder child of a named player, and Shoot taps 2 units past the enemy goal and
 * gives the shot three seconds. Several facts set cState or call GainPoint directly, reaching a
 * case without playing it out.
 */
using UnityEngine;
using Xunit;

public class MatchTests : Play
{
	SinglePlayer Match { get { return SinglePlayer.instance; } }
	static AllyPlayer Ally(string name) { return Find<AllyPlayer>(name); }
	static Vector3 Holder(string name) { return Find(name).transform.FindChild("BallHolder").position; }
	static Vector3 BallAt { get { return Find("SoccerBall").transform.position; } }

	void Shoot()
	{
		Tap(Find("EnemyGoal").transform.position + new Vector3(0, 0, 2));
		Wait(3);
	}

	[Fact]
	public void StartPutsTheFieldInWithTheBallAtTheAllyGoalie()
	{
		StartGame(false);
		Assert.True(Shown("GameHUD") && !Shown("MultiGameHUD"));
		// Three enemies are expected, so their count plus one is four.
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("EnemyPlayer").Length + 1);
		Assert.Equal(Holder("AllyGoalie"), BallAt);
		Assert.True(Ally("AllyGoalie").hasBall && Ally("AllyGoalie").playerControlled);
		// The level turned off during a pass and on again in the same frame starts a whole new game.
		Tap(Find("Ally1").transform.position);
		GameObject level = Find("SinglePlayerLevel");
		level.SetActiveRecursively(false);
		level.SetActiveRecursively(true);
		// After the toggle, the pass in flight is gone: the ball is back at the goalie, and a
		// fresh pass reaches Ally1 within 1.5 s.
		Wait(0.1f);
		Assert.Equal(3, Match.allyPlayers.Length);
		Assert.Equal(Holder("AllyGoalie"), BallAt);
		Tap(Find("Ally1").transform.position);
		Wait(1.5f);
		Assert.True(Ally("Ally1").hasBall);
	}

	[Fact]
	public void ATapOnAnAllyPassesAndATapOnTheGoalScores()
	{
		StartGame(false);
		// The pass is expected to take 0.05 s per unit of distance. For a 20-unit pass that is 1
		// s, so Ally1 must not hold the ball at 0.9 s and must hold and control it at 1.1 s.
		float flight = Vector3.Distance(Find("AllyGoalie").transform.position, Find("Ally1").transform.position) * 0.05f;
		Tap(Find("Ally1").transform.position);
		Wait(flight - 0.1f);
		Assert.False(Ally("Ally1").hasBall);
		Wait(0.2f);
		Assert.True(Ally("Ally1").hasBall && Ally("Ally1").playerControlled && !Ally("AllyGoalie").playerControlled);
		Assert.Equal(Holder("Ally1"), BallAt);
		// A goal gives the player one point, switches to Defending and hands the ball to the enemy
		// goalie, after which a tap on an ally passes nothing.
		Shoot();
		Assert.Equal(1, Match.playerScore);
		Assert.Equal(SinglePlayer.PlayState.Defending, Match.cState);
		Assert.Equal(Holder("EnemyGoalie"), BallAt);
		Tap(Find("Ally2").transform.position);
		Wait(1);
		Assert.False(Ally("Ally2").hasBall);
	}

	[Fact]
	public void TheEnemyGoalieThrowsToTheNearestRusherWhoPlaysOn()
	{
		StartGame(false);
		// After the goal and 3.5 s, the enemy goalie has thrown to Enemy1 or Enemy2. The loop
		// steps single frames, at most 900, until defending ends, and fails if any enemy moves 5
		// units or more in one frame. Play must end in Attacking with the ally goalie holding the
		// ball.
		Shoot();
		Wait(3.5f);
		EnemyPlayer[] enemies = { Find<EnemyPlayer>("Enemy1"), Find<EnemyPlayer>("Enemy2"), Find<EnemyPlayer>("Enemy3") };
		Assert.True(enemies[0].hasBall || enemies[1].hasBall);
		for (int i = 0; i < 900 && Match.cState == SinglePlayer.PlayState.Defending; i++)
		{
			Vector3[] before = System.Array.ConvertAll(enemies, enemy => enemy.transform.position);
			Engine.Step();
			for (int e = 0; e < 3 && Match.cState == SinglePlayer.PlayState.Defending; e++) Assert.True(Vector3.Distance(before[e], enemies[e].transform.position) < 5);
		}
		Assert.Equal(SinglePlayer.PlayState.Attacking, Match.cState);
		Assert.True(Ally("AllyGoalie").hasBall);
	}

	[Fact]
	public void TheAllyGoaliePatrolsHisGoal()
	{
		StartGame(false);
		Tap(Find("Ally1").transform.position);
		Wait(1);
		// Once the ball has left him, the goalie moves along z within a second, keeping x at -23
		// and z within 4.6 of the centre.
		Transform keeper = Find("AllyGoalie").transform;
		float z = keeper.position.z;
		Wait(1);
		Assert.NotEqual(z, keeper.position.z);
		Assert.Equal(-23, keeper.position.x);
		Assert.InRange(keeper.position.z, -4.6f, 4.6f);
	}

	[Fact]
	public void TheSideAttackingScoresAndTheSidesSwitch()
	{
		StartGame(false);
		// GainPoint scores for the side not defending. From Defending it is an enemy point, and
		// the sides switch to Attacking with the ball at the ally goalie. The next call is then
		// the player's point.
		Match.cState = SinglePlayer.PlayState.Defending;
		Match.GainPoint();
		Assert.Equal(1, Match.enemyScore);
		Assert.Equal(SinglePlayer.PlayState.Attacking, Match.cState);
		Assert.Equal(Holder("AllyGoalie"), BallAt);
		Match.GainPoint();
		Assert.Equal(1, Match.playerScore);
		Assert.Equal(SinglePlayer.PlayState.Defending, Match.cState);
	}

	[Fact]
	public void TheMatchEndsAtPointsToWinWithTheWinScreenAndRecord()
	{
		StartGame(false, "ana");
		// Three attacking points end the match: the win screen replaces the level and HUD, and the
		// game returns to Menu. The restart shows the score and its holder were saved.
		for (int i = 0; i < 3; i++)
		{
			Match.cState = SinglePlayer.PlayState.Attacking;
			Match.GainPoint();
		}
		Wait(0.1f);
		Assert.True(Shown("WinScreen") && !Shown("GameHUD") && !Shown("SoccerBall") && !Shown("AllyGoalie"));
		Assert.Equal(MainController.GameState.Menu, main.cState);
		Assert.Equal("3", Find<UILabel>("HomePoints").text);
		Assert.Equal("0", Find<UILabel>("AwayPoints").text);
		Assert.True(Find<UISprite>("WinnerSprite").enabled && !Find<UISprite>("GameOverSprite").enabled);
		Restart();
		Assert.Equal(3, main.oldSinglePlayerBestScore);
		Assert.Equal("ANA", main.singlePlayerBestScoreName);
	}

	[Fact]
	public void TheMatchEndsAtTheTimeLimitAndADrawIsALoss()
	{
		StartGame(false);
		// With a 2 s limit and one point to each side, the 1-1 draw at the limit shows the
		// game-over sprite and not the winner sprite.
		Match.maxGameTimeSeconds = 2;
		Match.GainPoint();
		Match.GainPoint();
		Wait(2.1f);
		Assert.True(Shown("WinScreen"));
		Assert.Equal("1", Find<UILabel>("AwayPoints").text);
		Assert.True(!Find<UISprite>("WinnerSprite").enabled && Find<UISprite>("GameOverSprite").enabled);
	}

	[Fact]
	public void TheJoystickMovesTheAllyUnderControlAndSnapsBack()
	{
		StartGame(false);
		Joystick stick = Find<Joystick>("Joystick");
		Vector3 start = Find("AllyGoalie").transform.position;
		// A drag far past the stick's reach pins the thumb at 50 on each axis and moves the
		// controlled goalie on x and z but not y. The thumb is back at zero 0.15 s after the drag.
		FingerGestures.Drag(new Vector2(80, 80), new Vector2(300, 300), 5);
		Assert.Equal(new Vector3(50, 50, 0), stick.joystickThumb.localPosition);
		Vector3 end = Find("AllyGoalie").transform.position;
		Assert.True(end.x > start.x + 2 && end.z > start.z + 2 && end.y == start.y);
		Wait(0.15f);
		Assert.Equal(Vector3.zero, stick.joystickThumb.localPosition);
		// The hint hand is still hidden 9.65 s after the drag and shows a second later. Handing
		// the ball to Ally1 under the PlayerTeam1 tag turns the thumb green.
		Wait(9.5f);
		Assert.False(Shown("Hand"));
		Wait(1);
		Assert.True(Shown("Hand"));
		InGameState_Script.instance.sphere.owner = Find("Ally1");
		Find("Ally1").tag = "PlayerTeam1";
		Wait(0.1f);
		Assert.Equal(Color.green, stick.joystickThumb.GetComponent<UISprite>().color);
	}

	[Fact]
	public void TheHintHandShowsAfterFiveIdleSeconds()
	{
		StartGame(false);
		// Idle from the start, the hand is hidden at 4.8 s and shown at 5.2 s.
		Wait(4.8f);
		Assert.False(Shown("Hand"));
		Wait(0.4f);
		Assert.True(Shown("Hand"));
	}

	[Fact]
	public void FlippedControlsPutTheJoystickOnTheRight()
	{
		Click("OptionsButton");
		// FlipCheckbox moves the joystick to x 400 and shows the left kick button instead of the
		// right one.
		Click("FlipCheckbox");
		StartGame(false);
		Assert.Equal(400, Find("Joystick").transform.localPosition.x);
		Assert.True(Shown("KickLeft") && !Shown("KickRight"));
	}

	[Fact]
	public void TheTutorialJoystickMovesItsSample()
	{
		Send("CheckForCupTutorial");
		Wait(0.6f);
		Vector3 start = Find("TutPlayer").transform.position;
		// In the tutorial, a 100-unit upward drag moves the sample player up and clamps its thumb
		// at 50.
		FingerGestures.Drag(new Vector2(80, 80), new Vector2(0, 100), 5);
		Assert.True(Find("TutPlayer").transform.position.y > start.y);
		Assert.Equal(50, Find("TutThumb").transform.localPosition.y);
	}

	[Fact]
	public void AWorldCupPickupBoostsTheWholeTeam()
	{
		StartGame(false);
		// A pickup and two team players are built by hand, and one engine step parents the pickup
		// to the current level. The type is random but fixed by the seed from Restart, so the
		// checks choose the flag and notice that match it.
		main.gameObject.SendMessage("PowerupNotificationsCheckbox", true);
		GameObject pickup = new GameObject("Pickup");
		pickup.AddComponent<Collider>().isTrigger = true;
		Powerup powerup = pickup.AddComponent<Powerup>();
		powerup.lightningSpeedObject = new GameObject("Speed");
		powerup.megaKickObject = new GameObject("Kick");
		powerup.monsterBallObject = new GameObject("MonsterBall");
		powerup.lightingStrikePrefab = Engine.Prefab(new GameObject("Strike"));
		powerup.lightingStrikeSound = new AudioClip("lightning");
		Player_Script[] team = new Player_Script[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject player = new GameObject("Team1_" + i);
			player.tag = "PlayerTeam1";
			player.transform.position = new Vector3(10 + 10 * i, 0, 0);
			player.AddComponent<Collider>();
			player.AddComponent<Rigidbody>().useGravity = false;
			team[i] = player.AddComponent<Player_Script>();
		}
		InGameState_Script.instance.players = new[] { team[0].gameObject, team[1].gameObject };
		Engine.Step();
		Assert.Equal(main.currentGameLevel.transform, pickup.transform.parent);
		Powerup.PowerupType type = powerup.powerupType;
		// Moving one player onto the trigger takes the pickup. It shows the strike, plays its
		// sound, sets the next powerup timer to 10 and boosts both players, and the strike is gone
		// 2 s later.
		team[0].transform.position = Vector3.zero;
		Engine.Step();
		Assert.False(Shown("Pickup"));
		Assert.True(Shown("Strike"));
		Assert.Equal(10, InGameState_Script.instance.nextPowerupTimer);
		Assert.Contains("sound: lightning", output.ToString());
		foreach (Player_Script p in team)
			Assert.True(type == Powerup.PowerupType.LightningSpeed ? p.speedPowerup : type == Powerup.PowerupType.MegaKick ? p.kickPowerup : p.ballPowerup);
		Assert.True(Find<UISprite>(type == Powerup.PowerupType.LightningSpeed ? "LightningSpeedNotice" : type == Powerup.PowerupType.MegaKick ? "MegaKickNotice" : "MegaBallNotice").enabled);
		Wait(2);
		Assert.False(Shown("Strike"));
	}
}
