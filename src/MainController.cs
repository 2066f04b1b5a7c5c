/*
 * Coordinates the whole scene: Start publishes the instance, loads saved records and tutorial
 * flags, and sets up camera focus. Menu actions pick a mode with SetSinglePlayer or SetMultiPlayer
 * and then call StartGame, which spawns the level prefab and swaps the HUDs. The game-over methods
 * destroy that level, copy the results into the per-player fields and run CheckHighScores, which
 * saves through SaveHighScores. TrackerFound and TrackerLost maintain knownTrackers, and the
 * list's count decides whether play runs or the pause screen shows. Tracking changes are ignored
 * for game state while cState is Menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainController : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so any script that reads it before this object's Start has run sees null.
	/// </summary>
	public static MainController instance;

	public enum GameState{Menu,Pause,Play}
	
	public GameState cState;
	public GameState lState;

	public GameObject singleplayerGamePrefab;
	public GameObject multiplayerGamePrefab;
	public GameObject currentGameLevel;

	public GameObject PauseScreen;
	public GameObject GameHUD;
	public GameObject MultiGameHUD;
	public GameObject MultiplayerIntermissionScreen;
	public GameObject CupTutorialPrompt;
	public GameObject MultiTutorialPrompt;

	public GameObject SingleplayerSetupScreen;
	public GameObject MultiplayerSetupScreen;

	public GameObject WinScreen;
	public UISprite gameoverSprite;
	public UISprite winnerSprite;

	public UILabel homePointsLabel;
	public UILabel awayPointsLabel;

	public GameObject WinScreenMulti1;
	public GameObject WinScreenMulti2;

	public GameObject enterANameButton;

	public UILabel player1NameLabel;
	public UILabel player2NameLabel;
	public UILabel player1NameLabel_Single;
	/// <summary>
	/// Counts players who have entered a non-default name. SetPlayer1 and SetPlayer2 raise it, and
	/// the Reset methods lower it, clamped at zero.
	/// </summary>
	public int numPlayers;
	
	/// <summary>
	/// Targets currently tracked; the count decides between pause and play when a game starts and
	/// when tracking changes.
	/// </summary>
	public List< GameObject > knownTrackers = new List<GameObject>();

	/// <summary>
	/// The old* fields hold the saved records loaded from PlayerPrefs; the matching fields without
	/// the prefix hold the latest game's results, which CheckHighScores compares against them.
	/// </summary>
	public float oldSinglePlayerBestScore;
	public float singlePlayerBestScore;
	public float oldPlayerBestScore;
	public float player1BestScore;
	public float player2BestScore;
	public float oldPlayerBestPowerups;
	public float player1BestPowerups;
	public float player2BestPowerups;
	public float oldPlayerBestAccuracy;
	public float player1BestAccuracy;
	public float player2BestAccuracy;
	public float oldPlayerBestTime;
	public float player1BestTime;
	public float player2BestTime;

	public string player1Name ="Player 1";
	public string player2Name= "Player 2";
	
	public string singlePlayerBestScoreName = "Top Dog";
	public string playerBestScoreName = "Top Dog";
	public string playerBestPowerupsName = "Top Dog";
	public string playerBestAccuracyName = "Top Dog";
	public string playerBestTimeName = "Top Dog";

	public bool dontShowCupTut = false;
	public bool dontShowMultiTut = false;

	// Use this for initialization
	void Start () {

		instance = this;

		LoadHighScores();

		// The stored flag is inverted: 0 means the tutorial is suppressed, and the default of 1
		// means it is shown, so both tutorials show until a choice is saved.
		if( PlayerPrefs.GetInt("dontShowMultiTut",1) == 0 )
		{
			dontShowMultiTut = true;
		}
		else
		{
			dontShowMultiTut = false;
		}

		if( PlayerPrefs.GetInt("dontShowCupTut",1) == 0 )
		{
			dontShowCupTut = true;
		}
		else
		{
			dontShowCupTut = false;
		}

		// If continuous autofocus can't be set, ManualFocus is polled after 1 second and every 2
		// seconds after that.
		if (CameraDevice.Instance != null && ! CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO))
		{
			InvokeRepeating("ManualFocus",1,2);
		}
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	void ManualFocus()
	{
		// A one-shot autofocus is triggered only while no target is tracked.
		if( knownTrackers.Count <= 0 )
		{
			CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
		}
	}

	void StartSinglePlayer()
	{
		audio.Stop();
		currentGameLevel =  Instantiate(singleplayerGamePrefab,Vector3.zero,Quaternion.identity) as GameObject;
		GameHUD.SetActiveRecursively(true);
		MultiGameHUD.SetActiveRecursively(false);

		// With no target tracked yet, the level starts paused behind the pause screen, and
		// TrackerFound later switches it to Play.
		if( knownTrackers.Count <= 0 )
		{
			PauseScreen.SetActiveRecursively(true);
			cState = GameState.Pause;
		}
		else
		{
			PauseScreen.SetActiveRecursively(false);
			cState = GameState.Play;
		}
	}

	public void SinglePlayerGameOver(int _homeScore,int _awayScore)
	{
		if(!Options.instance.disableMusic) audio.Play();
		cState = GameState.Menu;
		Destroy(currentGameLevel);
		GameHUD.SetActiveRecursively(false);
		WinScreen.SetActiveRecursively(true);

		gameoverSprite.enabled = false;
		winnerSprite.enabled = false;

		// The home score is stored as this game's result before CheckHighScores compares it with
		// the saved record.
		singlePlayerBestScore = _homeScore;
		CheckHighScores();
		// A tie shows only the game-over sprite: for 2-2 the first test fails and the second
		// passes.
		if(_homeScore > _awayScore)
		{
			winnerSprite.enabled = true;
		}
		if(_awayScore >= _homeScore)
		{
			gameoverSprite.enabled = true;
		}
		homePointsLabel.text = _homeScore.ToString();
		awayPointsLabel.text = _awayScore.ToString();
	}

	void QuitGame()
	{
		if(!Options.instance.disableMusic) audio.Play();
		Destroy(currentGameLevel);
		GameHUD.SetActiveRecursively(false);
		MultiGameHUD.SetActiveRecursively(false);
	}


	/// <summary>
	/// Set by SetSinglePlayer or SetMultiPlayer before StartGame; it defaults to single player.
	/// </summary>
	bool isSinglePlayer = true;

	void StartGame()
	{
		if(isSinglePlayer)
		{
			StartSinglePlayer();
		}
		else
		{
			StartMultiplayer();
		}
	}

	void SetSinglePlayer()
	{
		isSinglePlayer = true;
	}

	void SetMultiPlayer()
	{
		isSinglePlayer = false;
	}
	

	void StartMultiplayer()
	{
		audio.Stop();
		currentGameLevel = Instantiate(multiplayerGamePrefab,Vector3.zero,Quaternion.identity) as GameObject;
		MultiGameHUD.SetActiveRecursively(true);
		GameHUD.SetActiveRecursively(false);

		if( knownTrackers.Count <= 0 )
		{
			PauseScreen.SetActiveRecursively(true);
			cState = GameState.Pause;
		}
		else
		{
			PauseScreen.SetActiveRecursively(false);
			cState = GameState.Play;
		}
	}

	public void MultiPlayerGameOver(int _player1Score,int _player2Score)
	{
		if(!Options.instance.disableMusic) audio.Play();
		player1BestScore = MultiplayerController.instance.player1Points;
		player1BestPowerups = MultiplayerController.instance.player1Powerups;
		player1BestAccuracy = MultiplayerController.instance.player1Accuracy;
		player1BestTime = MultiplayerController.instance.player1Time;
		
		player2BestScore = MultiplayerController.instance.player2Points;
		player2BestPowerups = MultiplayerController.instance.player2Powerups;
		player2BestAccuracy = MultiplayerController.instance.player2Accuracy;
		player2BestTime = MultiplayerController.instance.player2Time;
		cState = GameState.Menu;
		Destroy(currentGameLevel);
		MultiGameHUD.SetActiveRecursively(false);
		WinScreenMulti2.SetActiveRecursively(true);
		CheckHighScores();
	}

	public void SingleMultiPlayerGameOver(int _player1Score)
	{
		if(!Options.instance.disableMusic) audio.Play();
		
		// A custom player 1 name files the run under player 1, and otherwise under player 2. Both
		// branches read the controller's player1 fields.
		if( player1Name != "Player 1" )
		{
			player1BestScore = MultiplayerController.instance.player1Points;
			player1BestPowerups = MultiplayerController.instance.player1Powerups;
			player1BestAccuracy = MultiplayerController.instance.player1Accuracy;
			player1BestTime = MultiplayerController.instance.player1Time;
		}
		else
		{
			player2BestScore = MultiplayerController.instance.player1Points;
			player2BestPowerups = MultiplayerController.instance.player1Powerups;
			player2BestAccuracy = MultiplayerController.instance.player1Accuracy;
			player2BestTime = MultiplayerController.instance.player1Time;
		}
		cState = GameState.Menu;
		Destroy(currentGameLevel);
		MultiGameHUD.SetActiveRecursively(false);
		WinScreenMulti1.SetActiveRecursively(true);
		CheckHighScores();
	}

	void NextPlayer()
	{
		MultiplayerIntermissionScreen.SetActiveRecursively(false);
		// The controller's intermission flag is cleared and the state set to Play after the
		// intermission screen is hidden.
		MultiplayerController.instance.intermission = false;
		cState = GameState.Play;
	}

	void SetPlayer1(string _name)
	{
		// An empty name or the default label counts as clearing the name.
		if( _name == string.Empty || _name == "Player 1")
		{
			ResetPlayer1();
			return;
		}

		if( _name != player1Name && _name != "Player 1")
		{
			// Only a change away from the default name adds a player, so renaming an already named
			// player leaves numPlayers unchanged.
			if( player1Name == "Player 1")
			{
				numPlayers++;
			}
			// The name is stored in upper case; the name labels are not updated here.
			player1Name = _name.ToUpper();
			enterANameButton.SetActiveRecursively(false);
		}
	}

	void SetPlayer2(string _name)
	{
		if( _name == string.Empty || _name == "Player 2")
		{
			ResetPlayer2();
			return;
		}

		if( _name != player2Name && _name != "Player 2")
		{
			if( player2Name == "Player 2")
			{
				numPlayers++;
			}
			player2Name = _name.ToUpper();
			enterANameButton.SetActiveRecursively(false);
		}
	}

	void ResetPlayer1()
	{
		// Only a named player is counted, so resetting a player who already has the default name
		// leaves numPlayers alone.
		if( player1Name != "Player 1" )
		{
			player1Name = "Player 1";
			player1NameLabel.text = "Player 1";
			player1NameLabel_Single.text = "Player 1";
			numPlayers--;

			// The count is clamped at zero, and the enter-a-name button is shown again once no
			// named player remains.
			if( numPlayers < 1 )
			{
				numPlayers = 0;
				enterANameButton.SetActiveRecursively(true);
			}
		}
	}

	void ResetPlayer2()
	{
		if( player2Name != "Player 2" )
		{
			player2Name = "Player 2";
			player2NameLabel.text = "Player 2";
			numPlayers--;

			if( numPlayers < 1 )
			{
				numPlayers = 0;
				enterANameButton.SetActiveRecursively(true);
			}
		}
	}

	void LoadHighScores()
	{
		oldSinglePlayerBestScore = PlayerPrefs.GetFloat("oldSinglePlayerBestScore",0.0f);
		// On first run the defaults apply: records start at 0 and each holder is TOP DOG.
		singlePlayerBestScoreName = PlayerPrefs.GetString("singlePlayerBestScoreName","TOP DOG");

		oldPlayerBestScore = PlayerPrefs.GetFloat("oldPlayerBestScore",0.0f);
		playerBestScoreName = PlayerPrefs.GetString("playerBestScoreName","TOP DOG");

		oldPlayerBestPowerups = PlayerPrefs.GetFloat("oldPlayerBestPowerups",0.0f);
		playerBestPowerupsName = PlayerPrefs.GetString("playerBestPowerupsName","TOP DOG");

		oldPlayerBestAccuracy = PlayerPrefs.GetFloat("oldPlayerBestAccuracy",0.0f);
		playerBestAccuracyName = PlayerPrefs.GetString("playerBestAccuracyName","TOP DOG");

		oldPlayerBestTime = PlayerPrefs.GetFloat("oldPlayerBestTime",0.0f);
		playerBestTimeName = PlayerPrefs.GetString("playerBestTimeName","TOP DOG");
	}

	void CheckHighScores()
	{
		// A record moves only on a strictly higher value, so a tie keeps the earlier holder.
		if( singlePlayerBestScore > oldSinglePlayerBestScore)
		{
			oldSinglePlayerBestScore = singlePlayerBestScore;
			singlePlayerBestScoreName = player1Name;
		}
		if( player1BestScore > oldPlayerBestScore)
		{
			oldPlayerBestScore = player1BestScore;
			playerBestScoreName = player1Name;
		}
		// Player 2 is checked against the record after player 1 may have raised it. With a saved
		// 5, player 1 at 8 and player 2 at 7, player 1 sets the record to 8 and player 2 then
		// fails against 8.
		if( player2BestScore > oldPlayerBestScore)
		{
			oldPlayerBestScore = player2BestScore;
			playerBestScoreName = player2Name;
		}

		if( player1BestPowerups > oldPlayerBestPowerups)
		{
			oldPlayerBestPowerups = player1BestPowerups;
			playerBestPowerupsName = player1Name;
		}
		if( player2BestPowerups > oldPlayerBestPowerups)
		{
			oldPlayerBestPowerups = player2BestPowerups;
			playerBestPowerupsName = player2Name;
		}

		if( player1BestAccuracy > oldPlayerBestAccuracy)
		{
			oldPlayerBestAccuracy = player1BestAccuracy;
			playerBestAccuracyName = player1Name;
		}
		if( player2BestAccuracy > oldPlayerBestAccuracy)
		{
			oldPlayerBestAccuracy = player2BestAccuracy;
			playerBestAccuracyName = player2Name;
		}

		// Time uses the same greater-than test as the other stats, so a longer time counts as the
		// better record.
		if( player1BestTime > oldPlayerBestTime)
		{
			oldPlayerBestTime = player1BestTime;
			playerBestTimeName = player1Name;
		}
		if( player2BestTime > oldPlayerBestTime)
		{
			oldPlayerBestTime = player2BestTime;
			playerBestTimeName = player2Name;
		}

		// Every check ends by saving, whether or not any record changed.
		SaveHighScores();
	}

	void SaveHighScores()
	{
		PlayerPrefs.SetFloat("oldSinglePlayerBestScore",oldSinglePlayerBestScore);
		PlayerPrefs.SetString("singlePlayerBestScoreName",singlePlayerBestScoreName);
		PlayerPrefs.SetFloat("oldPlayerBestScore",oldPlayerBestScore);
		PlayerPrefs.SetString("playerBestScoreName",playerBestScoreName);

		PlayerPrefs.SetFloat("oldPlayerBestPowerups",oldPlayerBestPowerups);
		PlayerPrefs.SetString("playerBestPowerupsName",playerBestPowerupsName);

		PlayerPrefs.SetFloat("oldPlayerBestAccuracy",oldPlayerBestAccuracy);
		PlayerPrefs.SetString("playerBestAccuracyName",playerBestAccuracyName);

		PlayerPrefs.SetFloat("oldPlayerBestTime",oldPlayerBestTime);
		PlayerPrefs.SetString("playerBestTimeName",playerBestTimeName);

		PlayerPrefs.Save();
	}

	public void DontShowCupTutorial(bool _dontShowCupTut)
	{
		dontShowCupTut = _dontShowCupTut;
		// Writes the inverted value that Start expects: true stores 0 and false stores 1.
		if( _dontShowCupTut )
		{
			PlayerPrefs.SetInt("dontShowCupTut",0);
		}
		else
		{
			PlayerPrefs.SetInt("dontShowCupTut",1);
		}

		PlayerPrefs.Save();
	}

	public void DontShowMultiTutorial(bool _dontShowMultiTut)
	{
		dontShowMultiTut = _dontShowMultiTut;
		if( _dontShowMultiTut)
		{
			PlayerPrefs.SetInt("dontShowMultiTut",0);
		}
		else
		{
			PlayerPrefs.SetInt("dontShowMultiTut",1);
		}
		PlayerPrefs.Save();
	}

	public void CheckForCupTutorial()
	{
		StartCoroutine("CupTutorial");
	}

	IEnumerator CupTutorial()
	{
		// After half a second, the setup screen opens directly if the tutorial is suppressed;
		// otherwise the tutorial prompt opens.
		yield return new WaitForSeconds(0.5f);
		if( dontShowCupTut )
		{
			SingleplayerSetupScreen.SetActiveRecursively(true);
		}
		else
		{
			CupTutorialPrompt.SetActiveRecursively(true);
		}
		StopCoroutine("CupTutorial");
	}

	public void CheckForMultiTutorial()
	{
		StartCoroutine("MultiTutorial");
	}

	IEnumerator MultiTutorial()
	{
		yield return new WaitForSeconds(0.5f);
		if( dontShowMultiTut )
		{
			MultiplayerSetupScreen.SetActiveRecursively(true);
		}
		else
		{
			MultiTutorialPrompt.SetActiveRecursively(true);
		}
		StopCoroutine("MultiTutorial");
	}



	public void TrackerFound(GameObject go)
	{
		// Duplicates are ignored, so each target is counted once.
		if( !knownTrackers.Contains(go ) )
		{
			knownTrackers.Add(go);
		}

		// The list stays current even in the menu, but the pause state and the multiplayer
		// controller change only during a game.
		if( cState == GameState.Menu)
		{
			return;
		}

		if( MultiplayerController.instance != null )
		{
			MultiplayerController.instance.FoundTracker();
		}
		
		if(knownTrackers.Count <= 0 )
		{
			PauseScreen.SetActiveRecursively(true);
			cState = GameState.Pause;
			Time.timeScale = 0;
		}
		else
		{
			// With no multiplayer controller, a target whose name contains DOLLAR keeps the pause
			// screen shown, while the state still becomes Play and the time scale returns to 1.
			if(go.name.Contains("DOLLAR") && MultiplayerController.instance == null)
			{
				PauseScreen.SetActiveRecursively(true);
			}
			else
			{
				PauseScreen.SetActiveRecursively(false);
			}
			cState = GameState.Play;
			Time.timeScale = 1;
		}
	}

	public void TrackerLost(GameObject go)
	{
		// The removal is guarded, so losing a target that was never found leaves the list
		// unchanged.
		if( knownTrackers.Contains(go ) )
		{
			knownTrackers.Remove(go);
		}

		if( cState == GameState.Menu)
		{
			return;
		}

		if( MultiplayerController.instance != null )
		{
			MultiplayerController.instance.LostTracker();
		}
		// Losing the last target pauses the game; unlike TrackerFound, this path leaves
		// Time.timeScale unchanged.
		if(knownTrackers.Count <= 0 )
		{
			PauseScreen.SetActiveRecursively(true);
			cState = GameState.Pause;
		}
		else
		{
			PauseScreen.SetActiveRecursively(false);
			cState = GameState.Play;
		}
	}

}
