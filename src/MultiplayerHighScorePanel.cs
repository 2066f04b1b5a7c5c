/*
 * Fills a results panel's labels from the best-score fields on MainController.instance each time
 * the panel is enabled. The sType field, set before enabling, picks which sync routine runs: both
 * players side by side with winner crowns, one player's stats shown in the player-one labels, or
 * only the player-one name. Nothing is cached, so each enable re-reads the current values.
 */
using UnityEngine;

public class MultiplayerHighScorePanel : MonoBehaviour 
{
	// Player 1
	public UILabel player1Name;
	public UILabel player1Score;
	public UILabel player1Powerups;
	public UILabel player1Accuracy;
	public UILabel player1Time;
	public UISprite player1Crown;
	
	// Player 2
	public UILabel player2Name;
	public UILabel player2Score;
	public UILabel player2Powerups;
	public UILabel player2Accuracy;
	public UILabel player2Time;
	public UISprite player2Crown;
	
	// Types of Screens.
	public ScreenType sType = ScreenType.Multiplayer;
	
	public enum ScreenType
	{
		WorldCupWin = 0,
		Multiplayer,
		SinglePlayer
	}

	/// <summary>
	/// Runs on every enable, so the labels show MainController's values at the moment the panel
	/// appears; the three checks can't overlap because sType holds a single value.
	/// </summary>
	private void OnEnable()
	{
		if(sType == ScreenType.Multiplayer)
		{
			SyncMultiplayerStats();	
		}
		if(sType == ScreenType.SinglePlayer)
		{
			SyncSinglePlayerStats();
		}
		if(sType == ScreenType.WorldCupWin)
		{
			SyncWorldCupStats();
		}
	}
	
	private void SyncMultiplayerStats()
	{
		// Player 1
		player1Name.text = MainController.instance.player1Name;
		player1Score.text = MainController.instance.player1BestScore.ToString("F0");
		player1Powerups.text = MainController.instance.player1BestPowerups.ToString("F0");
		player1Accuracy.text = MainController.instance.player1BestAccuracy.ToString("F0") + "%";
		// Best time is in seconds: for 125 the minutes part is Floor(125 / 60) = 2 and the seconds
		// part is 125 % 60 = 5, shown as "02:05".
		player1Time.text = Mathf.Floor(MainController.instance.player1BestTime / 60f).ToString("00") + ":" + (MainController.instance.player1BestTime % 60f).ToString("00");
		
		// Player 2
		player2Name.text = MainController.instance.player2Name;
		player2Score.text = MainController.instance.player2BestScore.ToString("F0"); 
		player2Powerups.text = MainController.instance.player2BestPowerups.ToString("F0");
		player2Accuracy.text = MainController.instance.player2BestAccuracy.ToString("F0") + "%";
		player2Time.text = Mathf.Floor(MainController.instance.player2BestTime / 60f).ToString("00") + ":" + (MainController.instance.player2BestTime % 60f).ToString("00");
	
		// Both crowns are cleared first so that a crown left on from an earlier enable can't
		// survive a changed result.
		player1Crown.enabled = false;
		player2Crown.enabled = false;
		// Show both crowns if both are tied.
		if(MainController.instance.player1BestScore > MainController.instance.player2BestScore)
		{
			player1Crown.enabled = true;
		}
		else if(MainController.instance.player1BestScore < MainController.instance.player2BestScore)
		{
			player2Crown.enabled = true;
		}
		else
		{
			player1Crown.enabled = true;
			player2Crown.enabled = true;
		}
	}
	
	private void SyncSinglePlayerStats()
	{
		// We'll need to determine who played the game before synching their individual stats.
		if(MainController.instance.player1Name != "Player 1")
		{
			player1Name.text = "Great job, " + MainController.instance.player1Name + "!";
			player1Score.text = MainController.instance.player1BestScore.ToString("F0");
			player1Powerups.text = MainController.instance.player1BestPowerups.ToString("F0");
			player1Accuracy.text = MainController.instance.player1BestAccuracy.ToString("F0") + "%";
			player1Time.text = Mathf.Floor(MainController.instance.player1BestTime / 60f).ToString("00") + ":" + (MainController.instance.player1BestTime % 60f).ToString("00");
			
		}
		else
		{
			player1Name.text = "Great job, " + MainController.instance.player2Name + "!";
			player1Score.text = MainController.instance.player2BestScore.ToString("F0");
			player1Powerups.text = MainController.instance.player2BestPowerups.ToString("F0");
			player1Accuracy.text = MainController.instance.player2BestAccuracy.ToString("F0") + "%";
			player1Time.text = Mathf.Floor(MainController.instance.player2BestTime / 60f).ToString("00") + ":" + (MainController.instance.player2BestTime % 60f).ToString("00");
		}
	}
	
	/// <summary>
	/// Only the player-one name is set here; every other label keeps whatever text it already had.
	/// </summary>
	private void SyncWorldCupStats()
	{
		player1Name.text = MainController.instance.player1Name;
	}
}
