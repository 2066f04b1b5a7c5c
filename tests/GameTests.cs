/*
 * Drives the menu-level game through the shared Play helpers and checks it only by outward
 * effects: stored prefs, shown objects, label text, captured console lines and the static camera
 * device. Each fact starts from the fresh scene that the Play constructor builds. A Restart
 * partway through reloads the scene from the same prefs file, so an assertion after it checks what
 * was saved rather than what is in memory. Time passes only through Wait, so the paired intervals
 * in these facts bracket the moment a delayed effect happens.
 */
using UnityEngine;
using Xunit;

public class GameTests : Play
{
	[Fact]
	public void StartReadsTheRecordsAndFlagsAndAsksForContinuousFocus()
	{
		// The prefs are saved before Restart because the controller reads them when the scene
		// starts. A stored 0 under dontShowCupTut is expected to read back as a true flag, while
		// the unset multiplayer flag stays false.
		PlayerPrefs.SetFloat("oldPlayerBestScore", 7);
		PlayerPrefs.SetString("playerBestScoreName", "ANA");
		PlayerPrefs.SetFloat("oldSinglePlayerBestScore", 4);
		PlayerPrefs.SetInt("dontShowCupTut", 0);
		PlayerPrefs.Save();
		Restart();
		Assert.Equal(7, main.oldPlayerBestScore);
		Assert.Equal("ANA", main.playerBestScoreName);
		Assert.Equal(4, main.oldSinglePlayerBestScore);
		Assert.True(main.dontShowCupTut && !main.dontShowMultiTut);
		Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);
	}

	[Fact]
	public void ARefusedAutofocusIsTriggeredEveryTwoSecondsWhileNoMarkerIsSeen()
	{
		// The refusal flag lives on the shared static CameraDevice.Instance, and Dispose turns it
		// back on. A refused continuous request leaves focusMode null, so any non-null value
		// proves a trigger request was made.
		CameraDevice.Instance.takesContinuousAutofocus = false;
		CameraDevice.Instance.focusMode = null;
		Restart();
		// With no marker in view, nothing has been granted at 0.8 s, but a trigger has been
		// requested by 1.1 s.
		Wait(0.8f);
		Assert.Null(CameraDevice.Instance.focusMode);
		Wait(0.3f);
		Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO, CameraDevice.Instance.focusMode);
		Marker("ImageTarget", true);
		// Clearing focusMode again lets the next checks tell whether a new trigger was requested.
		// None is requested while the marker is tracked, and one is within 2.1 s of losing it.
		CameraDevice.Instance.focusMode = null;
		Wait(2.1f);
		Assert.Null(CameraDevice.Instance.focusMode);
		Marker("ImageTarget", false);
		Wait(2.1f);
		Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO, CameraDevice.Instance.focusMode);
	}

	[Fact]
	public void NamesAreStoredUpperCaseCountedAndClearedByAnEmptyOrDefaultName()
	{
		// Lower-case input is stored upper-case and counts as one player, which hides the
		// enter-a-name button.
		Send("SetPlayer1", "ana");
		Assert.Equal("ANA", main.player1Name);
		Assert.Equal(1, main.numPlayers);
		Assert.False(main.enterANameButton.active);
		Send("SetPlayer1", "bea");
		Send("SetPlayer2", "cid");
		Assert.Equal(2, main.numPlayers);
		main.player2NameLabel.text = "CID";
		// The default name is kept as typed and resets the label that was set to CID. It does not
		// bring back the hint button while player one is still named.
		Send("SetPlayer2", "Player 2");
		Assert.Equal("Player 2", main.player2Name);
		Assert.Equal("Player 2", main.player2NameLabel.text);
		Assert.False(main.enterANameButton.active);
		// The empty name is sent twice. The count must end at zero, not below, and only then does
		// the enter-a-name button return.
		Send("SetPlayer1", "");
		Send("SetPlayer1", "");
		Assert.Equal(0, main.numPlayers);
		Assert.True(main.enterANameButton.active);
	}

	[Fact]
	public void TheEnterANameHintGoesOnceAPlayerIsNamed()
	{
		// The 0.6 s waits let the menu transitions finish before the hint and the setup screen are
		// checked.
		Click("PenaltyButton");
		Wait(0.6f);
		Click("MultiTutContinue");
		Wait(0.6f);
		Assert.True(Shown("EnterANameHint") && Shown("MultiplayerSetupScreen"));
		Send("SetPlayer1", "ana");
		Wait(0.1f);
		Assert.False(Shown("EnterANameHint"));
	}

	[Fact]
	public void TutorialsShowUntilTheirBoxIsTickedAndStayTickedAfterARestart()
	{
		// The prompt is not up at 0.4 s but is at 0.6 s, with its animation playing.
		Click("WorldCupButton");
		Wait(0.4f);
		Assert.False(Shown("CupTutorialPrompt") || Shown("Menu"));
		Wait(0.2f);
		Assert.True(Shown("CupTutorialPrompt") && Find<Animation>("CupTutorialPrompt").isPlaying);
		// After ticking the box and continuing, the setup screen appears between 0.4 and 0.6 s,
		// and the prompt lingers until after 1.1 s. A ticked box is stored as 0.
		Click("DontShowCupTut");
		Click("CupTutContinue");
		Wait(0.4f);
		Assert.True(Shown("CupTutorialPrompt") && !Shown("SingleplayerSetupScreen"));
		Wait(0.2f);
		Assert.True(Shown("CupTutorialPrompt") && Shown("SingleplayerSetupScreen"));
		Wait(0.5f);
		Assert.False(Shown("CupTutorialPrompt"));
		Assert.Equal(0, PlayerPrefs.GetInt("dontShowCupTut", 1));
		// After the restart, the ticked cup tutorial goes straight to its setup screen, while the
		// untouched multiplayer tutorial still shows. Two clicks on its box store 1.
		Restart();
		Send("CheckForCupTutorial");
		Send("CheckForMultiTutorial");
		Wait(0.6f);
		Assert.True(Shown("SingleplayerSetupScreen") && !Shown("CupTutorialPrompt"));
		Assert.True(Shown("MultiTutorialPrompt") && !Shown("MultiplayerSetupScreen"));
		Click("DontShowMultiTut");
		Click("DontShowMultiTut");
		Assert.Equal(1, PlayerPrefs.GetInt("dontShowMultiTut", 0));
	}

	[Fact]
	public void APageWhoseBoxWasTickedIsSkipped()
	{
		// Ticking HelpDontShow on the first page makes later visits open on HelpPage2, and the
		// restart shows the choice is kept in prefs.
		Click("HelpButton");
		Wait(0.1f);
		Assert.True(Shown("HelpPage"));
		Click("HelpDontShow");
		Click("HelpNext");
		Click("HelpDone");
		Click("HelpButton");
		Wait(0.1f);
		Assert.True(!Shown("HelpPage") && Shown("HelpPage2"));
		Restart();
		Click("HelpButton");
		Wait(0.1f);
		Assert.True(Shown("HelpPage2"));
	}

	[Fact]
	public void OptionsSwitchTheMusicAndThePowerupNotices()
	{
		// Music plays by default and each MusicCheckbox click toggles it. After the third click it
		// is off, and it stays off through starting and quitting a game.
		Click("OptionsButton");
		Assert.True(Shown("OptionsBackdrop") && main.audio.isPlaying);
		Click("MusicCheckbox");
		Assert.False(main.audio.isPlaying);
		Click("MusicCheckbox");
		Assert.True(main.audio.isPlaying);
		Click("MusicCheckbox");
		Click("OptionsBack");
		Assert.False(Shown("OptionsBackdrop"));
		StartGame(false);
		Click("W_Quit");
		Assert.False(main.audio.isPlaying);
		// Powerup notices start switched off, so a time powerup shows no sprite. Ticking
		// NotificationsCheckbox lets the ice-ball notice and its animation show.
		PowerupHUDAnimation.instance.TimePowerup();
		Assert.False(Find<UISprite>("BonusTimeNotice").enabled);
		Click("OptionsButton");
		Click("NotificationsCheckbox");
		PowerupHUDAnimation.instance.IceBallPowerup();
		Assert.True(Find<UISprite>("IceBallNotice").enabled && Find<Animation>("PowerupNotice").isPlaying);
	}

	[Fact]
	public void TheRecordsScreenShowsEachRecordWithItsHolder()
	{
		// Worked values: an accuracy of 66.7 shows as 67%, and 125 seconds shows as 2:05. The best
		// score has no stored holder, so its name label shows TOP DOG.
		PlayerPrefs.SetFloat("oldSinglePlayerBestScore", 3);
		PlayerPrefs.SetString("singlePlayerBestScoreName", "ANA");
		PlayerPrefs.SetFloat("oldPlayerBestAccuracy", 66.7f);
		PlayerPrefs.SetFloat("oldPlayerBestTime", 125);
		PlayerPrefs.SetString("playerBestTimeName", "BEA");
		PlayerPrefs.Save();
		Restart();
		Click("RecordsButton");
		Assert.False(Shown("Menu"));
		Assert.Equal("3", Find<UILabel>("WorldCupBest").text);
		Assert.Equal("ANA", Find<UILabel>("WorldCupBestName").text);
		Assert.Equal("67%", Find<UILabel>("BestAccuracy").text);
		Assert.Equal("2:05", Find<UILabel>("BestTime").text);
		Assert.Equal("BEA", Find<UILabel>("BestTimeName").text);
		Assert.Equal("TOP DOG", Find<UILabel>("BestScoreName").text);
	}

	[Fact]
	public void RecordsGoToTheHigherScoreAndPlayerOneKeepsATie()
	{
		Send("SetPlayer1", "ana");
		Send("SetPlayer2", "bea");
		// Both players score 5 against an old record of 3, and the tie goes to player one. Only
		// player two has powerups, so that record is BEA's. A time of 40 against a stored 50
		// leaves the time record, its TOP DOG holder and the saved 50 unchanged.
		main.oldPlayerBestScore = 3;
		main.player1BestScore = 5;
		main.player2BestScore = 5;
		main.player2BestPowerups = 2;
		main.player1BestTime = 40;
		main.oldPlayerBestTime = 50;
		main.gameObject.SendMessage("CheckHighScores");
		Assert.Equal("ANA", main.playerBestScoreName);
		Assert.Equal("BEA", main.playerBestPowerupsName);
		Assert.Equal("TOP DOG", main.playerBestTimeName);
		Assert.Equal(50, PlayerPrefs.GetFloat("oldPlayerBestTime", 0));
	}

	[Fact]
	public void LosingTheMarkerInAGamePausesItAndFindingItPlays()
	{
		// Finding and losing the marker in the menu neither pauses the game nor shows the pause
		// screen.
		Marker("ImageTarget", true);
		Marker("ImageTarget", false);
		Assert.Equal(MainController.GameState.Menu, main.cState);
		Assert.False(Shown("PauseScreen"));
		StartGame(false);
		// In a game, losing the marker pauses it and shows the puzzle image first, and DemoButton
		// swaps in the demo text. The dollar target resumes play, but the pause screen stays until
		// the main ImageTarget is found again.
		Marker("ImageTarget", false);
		Assert.Equal(MainController.GameState.Pause, main.cState);
		Assert.True(Shown("PauseScreen") && Shown("WithDollar"));
		Wait(0.1f);
		Assert.False(Shown("NoDollar"));
		Assert.True(Shown("PuzzleImage") && !Shown("DemoImage"));
		Click("DemoButton");
		Assert.True(Shown("DemoText") && !Shown("PuzzleText"));
		Marker("ImageTarget_DOLLAR", true);
		Assert.Equal(MainController.GameState.Play, main.cState);
		Assert.True(Shown("PauseScreen"));
		Marker("ImageTarget", true);
		Assert.False(Shown("PauseScreen"));
	}

	[Fact]
	public void QuitRemovesTheLevelAndANewGameCanStart()
	{
		// Quitting from the pause screen must remove the field, ball and level. A second start
		// then again has three allies with the ball at the goalie. The same holds for the penalty
		// level, which restarts at Player1Turn.
		StartGame(false);
		Marker("ImageTarget", false);
		Click("W_Quit");
		Wait(0.1f);
		Assert.Equal(MainController.GameState.Menu, main.cState);
		Assert.True(Shown("Menu") && !Shown("PauseScreen") && !Shown("GameHUD"));
		Assert.False(Shown("SoccerField") || Shown("SoccerBall") || Shown("SinglePlayerLevel"));
		StartGame(false);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("AllyPlayer").Length);
		Assert.True(Find<AllyPlayer>("AllyGoalie").hasBall);
		Marker("ImageTarget", false);
		Click("QuitButton");
		Send("SetMultiPlayer");
		Send("StartGame");
		Click("QuitButton");
		Wait(0.1f);
		Assert.True(Shown("Menu") && !Shown("MultiplayerLevel") && !Shown("Ball"));
		StartGame(true);
		Assert.Equal(MultiplayerController.MultiplayerState.Player1Turn, MultiplayerController.instance.mState);
	}

	[Fact]
	public void TheScreenHelpersDoTheirPart()
	{
		// The info button prints a web view line, which the output writer captures.
		Click("InfoButton");
		Assert.Contains("web view: http://localhost/how-to-play.html", output.ToString());
		Click("Logo");
		Assert.True(Find<Animation>("Logo").isPlaying);
		Tap(Find("ARInfoButton").transform.position);
		Assert.True(Shown("ARInfoPanel"));
		// The cup tutorial shows its first page at 0.6 s and has moved to the second by 2.1 s.
		Send("CheckForCupTutorial");
		Wait(0.6f);
		Assert.True(Shown("CupPage1") && !Shown("CupPage2"));
		Wait(1.5f);
		Assert.True(Shown("CupPage2") && !Shown("CupPage1"));
		StartGame(true);
		// The multiplayer top bar is expected at scale 960 and height 300.
		Assert.Equal(960, Find("M_TopBar").transform.localScale.x);
		Assert.Equal(300, Find("M_TopBar").transform.localPosition.y);
		GameObject powerup = (GameObject)Object.Instantiate(MultiplayerController.instance.powerupPrefab, new Vector3(0, 0, 50), Quaternion.identity);
		Wait(0.1f);
		Transform look = powerup.transform.FindChild("TimeBonus");
		// A spawned powerup must turn toward the camera. The dot product of its forward axis with
		// the vector to the camera must exceed 0.99 of that vector's length, which bounds the
		// angle to about 8 degrees.
		Assert.True(Vector3.Dot(look.forward, Camera.main.transform.position - look.position) > 0.99f * Vector3.Distance(Camera.main.transform.position, look.position));
		GameObject ball = GameObject.FindGameObjectWithTag("Ball");
		// Moving the ball onto FireRing turns it into a fireball with its trail.
		ball.transform.position = Find("FireRing").transform.position;
		Wait(0.1f);
		Assert.True(ball.GetComponent<MultiplayerBall>().isFireBall && Shown("FireTrail"));
		// A 1-0 single-player result plays the win jingle and enables exactly one of the three
		// cheer sprites.
		main.SinglePlayerGameOver(1, 0);
		Assert.Contains("sound: win jingle", output.ToString());
		int cheers = 0;
		for (int i = 1; i <= 3; i++) cheers += Find<UISprite>("Cheer" + i).enabled ? 1 : 0;
		Assert.Equal(1, cheers);
	}
}
