/*
 * Fills the high-score labels each time the panel is enabled, reading the saved records and holder
 * names from the main controller.
 */
using UnityEngine;

public class MenuHighScore : MonoBehaviour {

	
	public UILabel bestScoreWorldCup;
	public UILabel bestScorePlayerWorldCup;

	public UILabel bestScore;
	public UILabel bestScorePlayer;
	public UILabel bestPowerups;
	public UILabel bestPowerupsPlayer;
	public UILabel bestAccuracy;
	public UILabel bestAccuracyPlayer;
	public UILabel bestTime;
	public UILabel bestTimePlayer;

	void OnEnable()
	{
		bestScoreWorldCup.text = MainController.instance.oldSinglePlayerBestScore.ToString();
		bestScorePlayerWorldCup.text = MainController.instance.singlePlayerBestScoreName;

		bestScore.text = MainController.instance.oldPlayerBestScore.ToString();
		bestScorePlayer.text = MainController.instance.playerBestScoreName;

		bestPowerups.text = MainController.instance.oldPlayerBestPowerups.ToString();
		bestPowerupsPlayer.text = MainController.instance.playerBestPowerupsName;

		// F0 rounds to a whole percent, so 87.6 shows as 88%.
		bestAccuracy.text = MainController.instance.oldPlayerBestAccuracy.ToString("F0") +  "%";
		bestAccuracyPlayer.text = MainController.instance.playerBestAccuracyName;

		// Seconds are split into minutes and two-digit seconds: 125 gives Floor(2.08) = 2 and 125
		// % 60 = 5, shown as 2:05.
		bestTime.text = Mathf.Floor(MainController.instance.oldPlayerBestTime/60.0f).ToString() + ":" + (MainController.instance.oldPlayerBestTime %60.0f).ToString("00");
		bestTimePlayer.text = MainController.instance.playerBestTimeName;

	}
}
