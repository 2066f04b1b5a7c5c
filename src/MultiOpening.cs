/*
 * Plays countdown clips through NGUITools and tells the multiplayer controller, by message, to
 * switch states; the ending sound starts two clips together.
 */
using UnityEngine;

public class MultiOpening : MonoBehaviour {

	public AudioClip countdown;
	public AudioClip startGameSound;
	public AudioClip crowdCheer;

	public void MultiStartGame()
	{
		MultiplayerController.instance.SendMessage("SwitchStates");
	}

	public void PlayCountdownSound()
	{
		NGUITools.PlaySound(countdown);
	}
	
	public void PlayEndingCountdownSound()
	{
		NGUITools.PlaySound(startGameSound);
		NGUITools.PlaySound(crowdCheer);
	}
}
