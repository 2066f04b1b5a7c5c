// The game's scene, built in code as Unity would load it: camera, menu screens, HUDs, image targets
// and the two level prefabs, with every field the scripts need set. Missing art is a blank placeholder.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds every object of the scene in code and keeps the main controller, whose state the host
/// reads after each command.
/// </summary>
public static class Scene
{
	public static MainController main;
	/// <summary>
	/// This is the main controller's object, and Button wires every message to it. It must be set
	/// before the first Button call, as Build does right after creating the UI root.
	/// </summary>
	static GameObject mc;

	// Clears the engine, builds the scene, loads it and runs its first frame.
	public static void Start(string prefsPath)
	{
		PlayerPrefs.path = prefsPath;
		Engine.Reset();
		Build();
		Engine.Begin();
		// Stands for play on awake: the menu music starts as the scene loads.
		main.audio.Play();
		// Runs the first frame, so the screen Main prints right after Start already shows the
		// scene as it begins.
		Engine.Step();
	}

	/// <summary>
	/// The position is local to the parent, so a child's coordinates are offsets from it: BallSpawn
	/// at (-30, 0.5, 0) under the level sits 30 units toward -x from the level. The active flag is
	/// set last, after parenting.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent == null ? null : parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		go.active = active;
		return go;
	}

	/// <summary>
	/// Screens to switch off when Build ends, after which Build clears the list. The list is
	/// static, so without the clear a second Start would switch off the first scene's screens
	/// again.
	/// </summary>
	static List<GameObject> hidden = new List<GameObject>();

	// A screen hidden at start; with its children, once they are built, as Unity 3 scenes hide them.
	static GameObject Hidden(string name, GameObject parent)
	{
		GameObject screen = Make(name, parent);
		hidden.Add(screen);
		return screen;
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, GameObject parent, bool active = true)
	{
		return Make(name, parent, active: active).AddComponent<UISprite>();
	}

	// A button that sends one or two messages to the main controller.
	static GameObject Button(string name, GameObject parent, string message = null, string message2 = null)
	{
		// Every button gets a UISprite. The first message goes through SendMessageOnClick and the
		// second through SendMessageOnClick2, both to the main controller's object. A button with
		// neither gains behaviour only from what is added to it later, such as a HideShow from
		// Move.
		GameObject button = Make(name, parent);
		button.AddComponent<UISprite>();
		if (message != null)
		{
			SendMessageOnClick send = button.AddComponent<SendMessageOnClick>();
			send.messageReciever = mc.transform;
			send.messageToSend = message;
		}
		if (message2 != null)
		{
			SendMessageOnClick2 send = button.AddComponent<SendMessageOnClick2>();
			send.target = mc.transform;
			send.message = message2;
		}
		return button;
	}

	static HideShow Move(GameObject button, GameObject hide, GameObject show, float after = 0)
	{
		HideShow hs = button.AddComponent<HideShow>();
		// A null hide or show becomes an empty array, and both single lists are always empty, so
		// no array field is left null. Move(optionsButton, menu, options) hides the menu and shows
		// the options screen.
		hs.hideThese = hide == null ? new GameObject[0] : new[] { hide };
		hs.showThese = show == null ? new GameObject[0] : new[] { show };
		hs.hideSingle = new GameObject[0];
		hs.showSingle = new GameObject[0];
		hs.showAfterSeconds = after;
		return hs;
	}

	static UICheckbox Checkbox(string name, GameObject parent, GameObject receiver, string function)
	{
		UICheckbox box = Make(name, parent).AddComponent<UICheckbox>();
		// A null receiver, as HelpDontShow has, makes a click only toggle isChecked, since
		// UICheckbox sends nothing without one. Otherwise the receiver gets functionName with the
		// new isChecked.
		box.eventReceiver = receiver;
		box.functionName = function;
		return box;
	}

	static Animation Clips(GameObject go, params string[] names)
	{
		Animation animation = go.AddComponent<Animation>();
		// Each name gets an empty clip of the default length of one second, and the first becomes
		// the default clip. At least one name is needed, or names[0] throws.
		foreach (string name in names) animation.AddClip(new AnimationClip { name = name }, name);
		animation.clip = animation[names[0]].clip;
		return animation;
	}

	static Collider Box(GameObject go, float sx, float sy, float sz, bool trigger = false, float cy = 0)
	{
		Collider box = go.AddComponent<Collider>();
		// The box is centred cy above the object: Box(keeper, 2, 6, 4, false, 2) spans from 1
		// below to 5 above the keeper's position.
		box.size = new Vector3(sx, sy, sz);
		box.center = new Vector3(0, cy, 0);
		box.isTrigger = trigger;
		return box;
	}

	static GameObject QuitButton(string name, GameObject parent, GameObject hide, GameObject menu)
	{
		// Sends QuitGame and sets the state to Menu, then hides the given screen and shows the
		// menu. The HUD quit buttons pass the pause screen as the one to hide.
		GameObject quit = Button(name, parent, "QuitGame");
		quit.AddComponent<ChangeStateOnClick>().newState = MainController.GameState.Menu;
		Move(quit, hide, menu);
		return quit;
	}

	static void Build()
	{
		// The camera is built first and tagged MainCamera, which Camera.main looks up. With
		// orthographicSize 50, the screen's height spans 100 world units.
		GameObject cam = Make("Camera", null, -60, 60, 0);
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(45, 90, 0);
		cam.AddComponent<Camera>().orthographicSize = 50;

		// Program.Screen finds the UI by this name and lists each direct child of it as a screen.
		GameObject ui = Make("UI Root", null);
		ui.AddComponent<UIRoot>().activeHeight = 640;

		mc = Make("MainController", null);
		main = mc.AddComponent<MainController>();
		mc.AddComponent<AudioSource>().clip = new AudioClip("menu music");
		mc.AddComponent<Options>();
		// The controller's own PauseContentManager, which later receives the puzzle and demo
		// pages.
		PauseContentManager content = mc.AddComponent<PauseContentManager>();

		// Menu.
		GameObject menu = Make("Menu", ui);
		GameObject logo = Button("Logo", menu);
		Clips(logo, "LogoSpin");
		logo.AddComponent<PlayAnimation>().animationToPlay = "LogoSpin";
		// The logo sends nothing to the controller: its click sends HelperPlayAnimation to the
		// logo itself, beside a PlayAnimation set to the LogoSpin clip.
		SendMessageOnClick spin = logo.AddComponent<SendMessageOnClick>();
		spin.messageReciever = logo.transform;
		spin.messageToSend = "HelperPlayAnimation";
		GameObject cupButton = Button("WorldCupButton", menu, "SetSinglePlayer", "CheckForCupTutorial");
		GameObject penaltyButton = Button("PenaltyButton", menu, "SetMultiPlayer", "CheckForMultiTutorial");
		Move(cupButton, menu, null);
		Move(penaltyButton, menu, null);
		GameObject recordsButton = Button("RecordsButton", menu);
		GameObject optionsButton = Button("OptionsButton", menu);
		GameObject helpButton = Button("HelpButton", menu);
		Button("InfoButton", menu).AddComponent<OpenURLOnClick>().pathToOpen = "http://localhost/how-to-play.html";

		// Tutorials: a prompt with its pages, a don't-show box and a continue button.
		GameObject cupTut = Hidden("CupTutorialPrompt", ui);
		GameObject multiTut = Hidden("MultiTutorialPrompt", ui);
		GameObject cupSetup = Hidden("SingleplayerSetupScreen", ui);
		GameObject multiSetup = Hidden("MultiplayerSetupScreen", ui);
		foreach (GameObject tut in new[] { cupTut, multiTut })
		{
			Clips(tut, "WorldTourBounceIn", "WorldTourBounceOut");
			tut.AddComponent<PlayAnimationOnEnable>();
		}
		CycleActive pages = Make("CupPages", cupTut).AddComponent<CycleActive>();
		pages.cycleObjects = new[] { Sprite("CupPage1", pages.gameObject).gameObject, Sprite("CupPage2", pages.gameObject).gameObject, Sprite("CupPage3", pages.gameObject).gameObject };
		pages.resetCycleOnDisable = true;
		JoystickTut tutStick = Make("TutJoystick", cupTut).AddComponent<JoystickTut>();
		tutStick.joystickThumb = Sprite("TutThumb", tutStick.gameObject).transform;
		tutStick.exampleObjToMove = Sprite("TutPlayer", cupTut).transform;
		Checkbox("DontShowCupTut", cupTut, mc, "DontShowCupTutorial");
		Checkbox("DontShowMultiTut", multiTut, mc, "DontShowMultiTutorial");
		// Each continue button sends AnimateOut to its own prompt. Through Move, with nothing to
		// hide, it shows the matching setup screen with showAfterSeconds at 0.5.
		foreach (var (tut, setup, name) in new[] { (cupTut, cupSetup, "CupTutContinue"), (multiTut, multiSetup, "MultiTutContinue") })
		{
			GameObject next = Button(name, tut);
			SendMessageOnClick animateOut = next.AddComponent<SendMessageOnClick>();
			animateOut.messageReciever = tut.transform;
			animateOut.messageToSend = "AnimateOut";
			Move(next, null, setup, 0.5f);
		}

		// Setup screens: names and start.
		main.player1NameLabel_Single = Label("Player1NameSingle", cupSetup, "Player 1");
		Move(Button("CupStartButton", cupSetup, "StartGame"), cupSetup, null);
		main.player1NameLabel = Label("Player1Name", multiSetup, "Player 1");
		main.player2NameLabel = Label("Player2Name", multiSetup, "Player 2");
		main.enterANameButton = Button("EnterANameButton", multiSetup);
		Sprite("EnterANameHint", multiSetup).gameObject.AddComponent<DeactivateWithNumberOfPlayers>();
		Move(Button("PenaltyStartButton", multiSetup, "StartGame"), multiSetup, null);

		// Options.
		GameObject options = Hidden("OptionsScreen", ui);
		// The backdrop is a hidden child of UI Root, not of the options screen, so when shown it
		// prints as a screen of its own.
		options.AddComponent<EnableOtherOnEnable>().targetToEnable = Sprite("OptionsBackdrop", ui, false).gameObject;
		Checkbox("MusicCheckbox", options, mc, "DisableMusicCheckbox");
		Checkbox("FlipCheckbox", options, mc, "FlipControlsCheckbox");
		Checkbox("NotificationsCheckbox", options, mc, "PowerupNotificationsCheckbox");
		Move(optionsButton, menu, options);
		Move(Button("OptionsBack", options), options, menu);

		// Records.
		GameObject records = Hidden("RecordsScreen", ui);
		// The records button's Move hides nothing; instead, this screen's DisableOthersOnEnable
		// holds the menu in hideThese.
		records.AddComponent<DisableOthersOnEnable>().hideThese = new[] { menu };
		MenuHighScore high = records.AddComponent<MenuHighScore>();
		high.bestScoreWorldCup = Label("WorldCupBest", records);
		high.bestScorePlayerWorldCup = Label("WorldCupBestName", records);
		high.bestScore = Label("BestScore", records);
		high.bestScorePlayer = Label("BestScoreName", records);
		high.bestPowerups = Label("BestPowerups", records);
		high.bestPowerupsPlayer = Label("BestPowerupsName", records);
		high.bestAccuracy = Label("BestAccuracy", records);
		high.bestAccuracyPlayer = Label("BestAccuracyName", records);
		high.bestTime = Label("BestTime", records);
		high.bestTimePlayer = Label("BestTimeName", records);
		Move(recordsButton, null, records);
		Move(Button("RecordsBack", records), records, menu);

		// Help: a page that can be skipped for good with its box.
		GameObject help = Hidden("HelpPage", ui);
		GameObject help2 = Hidden("HelpPage2", ui);
		DontShowPageAgain skip = help.AddComponent<DontShowPageAgain>();
		// Its receiver is null, so clicking this box only toggles it. DontShowPageAgain holds the
		// box itself, with help2 as showThisInstead.
		skip.dontShowCheckbox = Checkbox("HelpDontShow", help, null, "OnActivate");
		skip.showThisInstead = help2;
		Move(helpButton, menu, help);
		Move(Button("HelpNext", help), help, help2);
		Move(Button("HelpDone", help2), help2, menu);

		// Pause screen and its content.
		GameObject pause = Hidden("PauseScreen", ui);
		main.PauseScreen = pause;
		PauseScreen pauseScreen = pause.AddComponent<PauseScreen>();
		pauseScreen.withDollarBill = Sprite("WithDollar", pause).gameObject;
		pauseScreen.noDollarBill = Sprite("NoDollar", pause).gameObject;
		// The pause screen's own content manager gets empty lists. The controller's gets two
		// images and two texts, each in the order puzzle then demo.
		PauseContentManager pauseContent = pause.AddComponent<PauseContentManager>();
		pauseContent.imageObjects = new GameObject[0];
		pauseContent.textObjects = new GameObject[0];
		content.imageObjects = new[] { Sprite("PuzzleImage", pause).gameObject, Sprite("DemoImage", pause).gameObject };
		content.textObjects = new[] { Label("PuzzleText", pause, "Find the hidden marker!").gameObject, Label("DemoText", pause, "Point the camera at the demo sheet.").gameObject };
		Button("PuzzleButton", pause, "SetPuzzle", "ChangeContent");
		Button("DemoButton", pause, "SetDemo", "ChangeContent");
		QuitButton("QuitButton", pause, pause, menu);

		// Between the penalty turns, and the results.
		GameObject intermission = Hidden("IntermissionScreen", ui);
		main.MultiplayerIntermissionScreen = intermission;
		intermission.AddComponent<IntermissionPanel>().myLabel = Label("IntermissionLabel", intermission);
		Button("NextPlayerButton", intermission, "NextPlayer");

		main.WinScreenMulti1 = Hidden("WinScreenMulti1", ui);
		main.WinScreenMulti2 = Hidden("WinScreenMulti2", ui);
		main.WinScreen = Hidden("WinScreen", ui);
		// Each tuple gives a result screen, its panel type and its number of players. Labels take
		// the screen's name as a prefix, such as WinScreenMulti2_Score2, so the three screens'
		// widgets keep distinct names.
		foreach (var (screen, type, n) in new[] { (main.WinScreenMulti1, MultiplayerHighScorePanel.ScreenType.SinglePlayer, 1), (main.WinScreenMulti2, MultiplayerHighScorePanel.ScreenType.Multiplayer, 2), (main.WinScreen, MultiplayerHighScorePanel.ScreenType.WorldCupWin, 1) })
		{
			MultiplayerHighScorePanel panel = screen.AddComponent<MultiplayerHighScorePanel>();
			panel.sType = type;
			string p = screen.name;
			panel.player1Name = Label(p + "_Name1", screen);
			// The World Cup win screen gets only a player name; the other two add player 1's
			// score, powerups, accuracy and time, and only the two-player screen adds player 2 and
			// the crowns.
			if (type != MultiplayerHighScorePanel.ScreenType.WorldCupWin)
			{
				panel.player1Score = Label(p + "_Score1", screen);
				panel.player1Powerups = Label(p + "_Powerups1", screen);
				panel.player1Accuracy = Label(p + "_Accuracy1", screen);
				panel.player1Time = Label(p + "_Time1", screen);
			}
			if (n == 2)
			{
				panel.player2Name = Label(p + "_Name2", screen);
				panel.player2Score = Label(p + "_Score2", screen);
				panel.player2Powerups = Label(p + "_Powerups2", screen);
				panel.player2Accuracy = Label(p + "_Accuracy2", screen);
				panel.player2Time = Label(p + "_Time2", screen);
				panel.player1Crown = Sprite(p + "_Crown1", screen);
				panel.player2Crown = Sprite(p + "_Crown2", screen);
			}
			Move(Button(p + "_Done", screen), screen, menu);
		}
		// Only the win screen gets the three cheer sprites for RandomlyEnableOne, a jingle on
		// enable, and the controller's game-over, winner and points widgets.
		RandomlyEnableOne cheer = main.WinScreen.AddComponent<RandomlyEnableOne>();
		for (int i = 1; i <= 3; i++) cheer.randomlyEnableOneOfThese.Add(Sprite("Cheer" + i, main.WinScreen).gameObject);
		main.WinScreen.AddComponent<PlaySoundOnEnable>().audioClipToPlay = new AudioClip("win jingle");
		main.gameoverSprite = Sprite("GameOverSprite", main.WinScreen);
		main.winnerSprite = Sprite("WinnerSprite", main.WinScreen);
		main.homePointsLabel = Label("HomePoints", main.WinScreen);
		main.awayPointsLabel = Label("AwayPoints", main.WinScreen);
		main.CupTutorialPrompt = cupTut;
		main.MultiTutorialPrompt = multiTut;
		main.SingleplayerSetupScreen = cupSetup;
		main.MultiplayerSetupScreen = multiSetup;

		// One powerup notice for both HUDs.
		GameObject notice = Make("PowerupNotice", ui);
		// The notice is made with Make, not Hidden, so it starts visible. It holds a sprite for
		// each of six powerups but sounds for only three.
		Clips(notice, "NoticePop");
		PowerupHUDAnimation hudNotice = notice.AddComponent<PowerupHUDAnimation>();
		hudNotice.bonusTimeSprite = Sprite("BonusTimeNotice", notice);
		hudNotice.fireBallSprite = Sprite("FireBallNotice", notice);
		hudNotice.iceBallSprite = Sprite("IceBallNotice", notice);
		hudNotice.megaKickSprite = Sprite("MegaKickNotice", notice);
		hudNotice.megaBallSprite = Sprite("MegaBallNotice", notice);
		hudNotice.lightingSpeedSprite = Sprite("LightningSpeedNotice", notice);
		hudNotice.bonusTimeSound = new AudioClip("bonus time");
		hudNotice.fireBallSound = new AudioClip("fireball");
		hudNotice.iceBallSound = new AudioClip("ice ball");

		// World Cup HUD.
		GameObject hud = Hidden("GameHUD", ui);
		main.GameHUD = hud;
		WorldCupHUD cupHud = hud.AddComponent<WorldCupHUD>();
		GameObject[] sticks = new GameObject[2];
		// The sticks sit at x -400 and 400 and y -250. Both are named Joystick, so the HUD tells
		// them apart through joystickLeft and joystickRight, not by name.
		for (int i = 0; i < 2; i++)
		{
			sticks[i] = Make("Joystick", hud, i == 0 ? -400 : 400, -250);
			Joystick stick = sticks[i].AddComponent<Joystick>();
			stick.joystickThumb = Sprite("Thumb", sticks[i]).transform;
			stick.animationHand = Sprite("Hand", sticks[i]).gameObject;
			Clips(sticks[i], "HandHint");
		}
		cupHud.joystickLeft = sticks[0];
		cupHud.joystickRight = sticks[1];
		cupHud.kickBtnLeft = Button("KickLeft", hud);
		cupHud.kickBtnRight = Button("KickRight", hud);
		QuitButton("W_Quit", hud, pause, menu);

		// Penalty HUD.
		GameObject mhud = Hidden("MultiGameHUD", ui);
		main.MultiGameHUD = mhud;
		Label("M_Score", mhud);
		Label("M_Timer", mhud);
		GameObject alarm = Make("AlarmClock", mhud);
		// Clips returns the Animation, whose default clip is AlarmRing, made ten seconds long
		// instead of one.
		Clips(alarm, "AlarmRing").clip.length = 10;
		Sprite("Digit0", alarm);
		Sprite("Digit1", alarm, false);
		GameObject intro = Make("OpeningAnimation", mhud);
		MultiOpening opening = intro.AddComponent<MultiOpening>();
		opening.countdown = new AudioClip("countdown");
		opening.startGameSound = new AudioClip("whistle");
		opening.crowdCheer = new AudioClip("crowd cheer");
		// The intro clip lasts 3 seconds and sends its events to the intro object:
		// PlayCountdownSound at 0.5, PlayEndingCountdownSound at 2.5 and MultiStartGame at 3. The
		// last still fires, because Animation.Advance sends every event up to the current time
		// before stopping a clip that has reached its length.
		AnimationClip introClip = Clips(intro, "MultiIntro").clip;
		introClip.length = 3;
		introClip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "PlayCountdownSound" });
		introClip.AddEvent(new AnimationEvent { time = 2.5f, functionName = "PlayEndingCountdownSound" });
		introClip.AddEvent(new AnimationEvent { time = 3, functionName = "MultiStartGame" });
		Clips(Sprite("HUD_Soccerball", mhud).gameObject, "BallKick");
		Sprite("FirePowerup", mhud);
		Sprite("IcePowerup", mhud);
		FingerTrail trail = Make("FingerTrail", mhud).AddComponent<FingerTrail>();
		trail.trailObject = trail.gameObject;
		trail.uiCam = cam.camera;
		// This tick-tock source sits in the penalty HUD but is handed to PenaltyLevel, which
		// stores it in the controller's tickTockAudio.
		AudioSource tickTock = Make("TickTock", mhud).AddComponent<AudioSource>();
		tickTock.clip = new AudioClip("tick tock");
		foreach (GameObject h in new[] { hud, mhud })
		{
			GameObject bar = Sprite(h == hud ? "W_TopBar" : "M_TopBar", h).gameObject;
			ResizeByScreen resize = bar.AddComponent<ResizeByScreen>();
			resize.scaleWidth = true;
			PositionByScreen place = bar.AddComponent<PositionByScreen>();
			place.setY = true;
			place.positionByY = 0.5f;
			place.offsetY = -20;
		}
		QuitButton("M_Quit", mhud, pause, menu);

		// Image targets, and a 3D button in the camera's view.
		foreach (string target in new[] { "ImageTarget", "ImageTarget_DOLLAR" })
		{
			// Both targets are roots at the origin with a TrackableBehaviour and a
			// TrackerEventHandler, and the host's marker command finds them by these names.
			GameObject t = Make(target, null);
			t.AddComponent<TrackableBehaviour>();
			t.AddComponent<TrackerEventHandler>();
		}
		GameObject infoPanel = Hidden("ARInfoPanel", ui);
		Move(Button("ARInfoClose", infoPanel), infoPanel, null);
		// A root object 55 units along z with a 4-unit box, so it is listed among the world's
		// objects on screen and Physics.Raycast can hit it. Its HideShow2 shows the info panel.
		GameObject arButton = Make("ARInfoButton", null, 0, 0, 55);
		Box(arButton, 4, 4, 4);
		HideShow2 arShow = arButton.AddComponent<HideShow2>();
		arShow.ShowThese = new[] { infoPanel };
		arShow.HideThese = arShow.HideThese2 = arShow.ShowThese2 = new GameObject[0];

		// The levels are built after the HUDs because PenaltyLevel needs the tick-tock source.
		main.multiplayerGamePrefab = PenaltyLevel(tickTock);
		main.singleplayerGamePrefab = MatchLevel();
		hidden.ForEach(screen => screen.SetActiveRecursively(false));
		hidden.Clear();
	}

	static GameObject PenaltyLevel(AudioSource tickTock)
	{
		GameObject level = Make("MultiplayerLevel", null);
		MultiplayerController game = level.AddComponent<MultiplayerController>();
		game.mState = MultiplayerController.MultiplayerState.PreGame1;
		game.timeTillNextState = 45;
		game.tickTockAudio = tickTock;
		game.crowdCheersSound = new AudioClip("crowd cheers");
		game.airHornSound = new AudioClip("air horn");
		game.fireBallSound = new AudioClip("fireball kick");
		game.ballSpawn = Make("BallSpawn", level, -30, 0.5f, 0).transform;

		// The ball is a root of its own, not under the level, and becomes a separate prefab; its
		// Ball tag is what the fire ring compares. Mass 5 makes AddForce add force / 5 to its
		// velocity, so an impulse of (50, 0, 0) gives (10, 0, 0).
		GameObject ball = Make("Ball", null);
		ball.tag = "Ball";
		MultiplayerBall mball = ball.AddComponent<MultiplayerBall>();
		mball.myFireTrail = Make("FireTrail", ball);
		mball.myIceTrail = Make("IceTrail", ball);
		Rigidbody body = ball.AddComponent<Rigidbody>();
		body.mass = 5;
		body.useGravity = false;
		Box(ball, 1, 1, 1);
		game.ballPrefab = Engine.Prefab(ball);

		// The goalie stands at x 38 with a box 6 high centred 2 up, so it spans from 1 below to 5
		// above. Its left and right points and destinations sit 10 units to each side on z.
		GameObject keeper = Make("Goalie", level, 38, 0, 0);
		keeper.tag = "GoalKeeper";
		Box(keeper, 2, 6, 4, false, 2);
		MultiplayerGoalie goalie = keeper.AddComponent<MultiplayerGoalie>();
		game.goalie = goalie;
		goalie.leftPoint = Make("LeftPoint", level, 38, 0, 10).transform;
		goalie.rightPoint = Make("RightPoint", level, 38, 0, -10).transform;
		goalie.leftDestination = Make("LeftDestination", level, 38, 0, 10).transform;
		goalie.rightDestination = Make("RightDestination", level, 38, 0, -10).transform;
		goalie.frozenParticles = Make("FrozenParticles", keeper);
		goalie.ballHitSound = new AudioClip("thud");
		Make("GoalieModel", keeper).AddComponent<SkinnedMeshRenderer>();
		Clips(keeper, "portero_guardia_izquierda");

		// The goal and miss zones are triggers at x 41. The goal covers y 0 to 8 and z -12 to 12,
		// MissLeft covers z 12 to 28 and MissRight z -28 to -12, and MissHigh covers y 12 to 20
		// across the goal's width, so the zones border the goal. The misses keep GoalOrMiss's
		// default triggerType.
		GameObject goal = Make("Goal", level, 41, 0, 0);
		goal.tag = "Goal";
		Box(goal, 2, 8, 24, true, 4);
		goal.AddComponent<GoalOrMiss>().triggerType = GoalOrMiss.TriggerType.Goal;
		foreach (var (name, y, z) in new[] { ("MissLeft", 0f, 20f), ("MissRight", 0f, -20f), ("MissHigh", 12f, 0f) })
		{
			GameObject miss = Make(name, level, 41, y, z);
			Box(miss, 2, 8, name == "MissHigh" ? 24 : 16, true, 4);
			miss.AddComponent<GoalOrMiss>();
		}
		// A trigger at (20, 12, 0), set to compare the Ball tag and send MakeFireball.
		GameObject ring = Make("FireRing", level, 20, 12, 0);
		Box(ring, 2, 4, 8, true);
		SendMessageOnTrigger fire = ring.AddComponent<SendMessageOnTrigger>();
		fire.compareTagToTrigger = "Ball";
		fire.messageToSend = "MakeFireball";

		// The powerup is its own root prefab with a 4-unit trigger lifted 1 up. Its three looks
		// each get a FaceCamera, and its lightning is an empty prefab.
		GameObject powerup = Make("Powerup", null);
		Box(powerup, 4, 4, 4, true, 1);
		MultiplayerPowerup mpowerup = powerup.AddComponent<MultiplayerPowerup>();
		mpowerup.TimeBonusObject = Make("TimeBonus", powerup);
		mpowerup.megaKickObject = Make("MegaKick", powerup);
		mpowerup.iceBallObject = Make("IceBall", powerup);
		foreach (GameObject look in new[] { mpowerup.TimeBonusObject, mpowerup.megaKickObject, mpowerup.iceBallObject }) look.AddComponent<FaceCamera>();
		mpowerup.lightingStrikePrefab = Engine.Prefab(Make("Lightning", null));
		game.powerupPrefab = Engine.Prefab(powerup);
		return Engine.Prefab(level);
	}

	// A player with the children the scripts look for: BallHolder, PointA and PointB.
	static GameObject Player(string name, GameObject field, string tag, float x, float z)
	{
		// Players stand 1 up with a 2 by 4 by 2 box. BallHolder sits 1.5 toward +x for tags
		// starting with Ally and toward -x otherwise, which is toward the opposing goal, since
		// EnemyGoal is at x 27 and PlayerGoal at x -27. PointA and PointB lie 3 to each side on z.
		GameObject player = Make(name, field, x, 1, z);
		player.tag = tag;
		Box(player, 2, 4, 2);
		Make("BallHolder", player, tag.StartsWith("Ally") ? 1.5f : -1.5f, 0, 0);
		Make("PointA", player, 0, 0, 3);
		Make("PointB", player, 0, 0, -3);
		return player;
	}

	static GameObject MatchLevel()
	{
		GameObject level = Make("SinglePlayerLevel", null);
		SinglePlayer match = level.AddComponent<SinglePlayer>();
		match.currentlyPlaying = true;
		match.pointsToWin = 3;
		match.maxGameTimeSeconds = 120;

		// The field is a root prefab kept apart from the level. Its goalies stand at x -23 and 23,
		// allies get the Player behaviour and enemies the Rusher behaviour.
		GameObject field = Make("SoccerField", null);
		Player("AllyGoalie", field, "AllyGoalie", -23, 0).AddComponent<AllyPlayer>().behaviourType = AllyPlayer.BehaviourType.Goalie;
		foreach (var (name, x, z) in new[] { ("Ally1", -8f, 12f), ("Ally2", -8f, -12f), ("Ally3", 8f, 0f) })
			Player(name, field, "AllyPlayer", x, z).AddComponent<AllyPlayer>().behaviourType = AllyPlayer.BehaviourType.Player;
		Player("EnemyGoalie", field, "EnemyGoalie", 23, 0).AddComponent<EnemyPlayer>().behaviourType = EnemyPlayer.BehaviourType.Goalie;
		foreach (var (name, x, z) in new[] { ("Enemy1", 4f, 10f), ("Enemy2", 4f, -10f), ("Enemy3", -6f, 0f) })
			Player(name, field, "EnemyPlayer", x, z).AddComponent<EnemyPlayer>().behaviourType = EnemyPlayer.BehaviourType.Rusher;
		foreach (var (name, x) in new[] { ("PlayerGoal", -27f), ("EnemyGoal", 27f) })
		{
			GameObject goal = Make(name, field, x, 1, 0);
			goal.tag = "Goal";
			Box(goal, 2, 4, 10, true);
			goal.AddComponent<Goal>();
		}
		Make("SoccerGoalShotPoint", field, 27, 1, 0);
		match.soccerFieldPrefab = Engine.Prefab(field);

		// The ball is a separate prefab without gravity and with a 1-unit box; it keeps
		// Rigidbody's default mass of 1.
		GameObject ball = Make("SoccerBall", null);
		ball.tag = "Ball";
		ball.AddComponent<Ball>();
		ball.AddComponent<Rigidbody>().useGravity = false;
		Box(ball, 1, 1, 1);
		match.soccerBallPrefab = Engine.Prefab(ball);

		// The game state starts with an empty players list and a Sphere on the GameBall object.
		InGameState_Script state = Make("GameState", level).AddComponent<InGameState_Script>();
		state.players = new GameObject[0];
		state.sphere = Make("GameBall", level).AddComponent<Sphere>();
		return Engine.Prefab(level);
	}
}
