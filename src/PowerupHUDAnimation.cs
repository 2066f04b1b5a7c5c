/*
 * Shows a pickup notification only when Options.instance.powerupNotifications is on. It does so by
 * enabling one sprite of a group, turning off that sprite's siblings and playing this object's
 * animation. Start registers the static instance that pickups call through and hides every sprite.
 */
using UnityEngine;

public class PowerupHUDAnimation : MonoBehaviour 
{
	public static PowerupHUDAnimation instance;
	
	public UISprite bonusTimeSprite;
	public UISprite fireBallSprite;
	public UISprite iceBallSprite;
	public AudioClip bonusTimeSound;
	public AudioClip fireBallSound;
	public AudioClip iceBallSound;
	
	public UISprite megaKickSprite;
	public UISprite megaBallSprite;
	public UISprite lightingSpeedSprite;

	private void Start()
	{
		instance = this;
		// Near-zero scale plus disabled sprites keep the panel out of sight at start.
		transform.localScale = new Vector3(0.001f, 0.001f, 1f);
		if(bonusTimeSprite != null)
		{ bonusTimeSprite.enabled = false; }
		if(fireBallSprite != null)
		{ fireBallSprite.enabled = false; }
		if(iceBallSprite != null)
		{ iceBallSprite.enabled = false; }
		if(megaKickSprite != null)
		{ megaKickSprite.enabled = false; }
		if(megaBallSprite != null)
		{ megaBallSprite.enabled = false; }
		if(lightingSpeedSprite != null)
		{ lightingSpeedSprite.enabled = false; }
	}

	public void TimePowerup()
	{
		// Each notification returns before touching any sprite when the option is off. Past that
		// check, these methods expect their sprites to be assigned, since only Start tests them
		// for null.
		if(!Options.instance.powerupNotifications)
		{ return; }
	
		bonusTimeSprite.enabled = true;
		fireBallSprite.enabled = false;
		iceBallSprite.enabled = false;
		animation.Play();
		NGUITools.PlaySound(bonusTimeSound);
	}
	
	public void FireBallPowerup()
	{
		if(!Options.instance.powerupNotifications)
		{ return; }
		
		bonusTimeSprite.enabled = false;
		fireBallSprite.enabled = true;
		iceBallSprite.enabled = false;
		animation.Play();
		NGUITools.PlaySound(fireBallSound);
	}
	
	public void IceBallPowerup()
	{
		if(!Options.instance.powerupNotifications)
		{ return; }
		
		bonusTimeSprite.enabled = false;
		fireBallSprite.enabled = false;
		iceBallSprite.enabled = true;
		animation.Play();
		NGUITools.PlaySound(iceBallSound);
	}
	
	/// <summary>
	/// The mega kick, mega ball and lighting speed methods form a second group: each switches only
	/// among its own three sprites and plays no sound.
	/// </summary>
	public void MegaKickPowerup()
	{
		if(!Options.instance.powerupNotifications)
		{ return; }
		
		megaKickSprite.enabled = true;
		megaBallSprite.enabled = false;
		lightingSpeedSprite.enabled = false;
		animation.Play();
	}
	
	public void MegaBallPowerup()
	{
		if(!Options.instance.powerupNotifications)
		{ return; }
		
		megaKickSprite.enabled = false;
		megaBallSprite.enabled = true;
		lightingSpeedSprite.enabled = false;
		animation.Play();
	}
	
	public void LightingSpeedPowerup()
	{
		if(!Options.instance.powerupNotifications)
		{ return; }
		
		megaKickSprite.enabled = false;
		megaBallSprite.enabled = false;
		lightingSpeedSprite.enabled = true;
		animation.Play();
	}
}
