using UnityEngine;

public class Options : MonoBehaviour 
{
	public static Options instance;

	// Options
	// Player can disable music.
	public bool disableMusic = false;
	
	// Flips delta X for finger dragging
	// used for multiplayer with 1 phone and facing each other.
	public bool flipControls = false;
	
	// If true we guide everyone why they just won a powerup
	// else we just let them play the game.
	public bool powerupNotifications = false;
	
	private void Start()
	{
		instance = this;
	}
	
	private void DisableMusicCheckbox(bool _disableMusic)
	{
		disableMusic = _disableMusic;
		
		if(_disableMusic)
		{
			// Stops or starts the music on this object's AudioSource straight away, as well as
			// storing the setting.
			audio.Stop();
		}
		else
		{
			audio.Play();
		}
	}
	
	private void FlipControlsCheckbox(bool _flipControls)
	{
		flipControls = _flipControls;
	}
	
	private void PowerupNotificationsCheckbox(bool _powerupNotifications)
	{
		powerupNotifications = _powerupNotifications;
	}
}
