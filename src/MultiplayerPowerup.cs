/*
 * Spins a pickup that lives five seconds and picks its kind when it spawns. When a live ball
 * enters its trigger, it reports that kind to MultiplayerController and the HUD notifier, then
 * leaves a short-lived strike effect in its place.
 */
using UnityEngine;

public class MultiplayerPowerup : MonoBehaviour 
{
	public PowerupType powerupType;
	
	public GameObject TimeBonusObject;
	public GameObject megaKickObject;
	public GameObject iceBallObject;
	public GameObject lightingStrikePrefab;
	
	public float spinSpeed = 5f;
	
	public enum PowerupType
	{
		TimeBonus = 0,
		MegaKick,
		IceBall
	}
	
	private void Start()
	{
		// Kill me off in 5s.
		Destroy(gameObject, 5f);
		

		TimeBonusObject.SetActiveRecursively(false);
		megaKickObject.SetActiveRecursively(false);
		iceBallObject.SetActiveRecursively(false);
		
		// Random.Range with ints excludes the upper bound, so this yields 1 or 2. The shared
		// lastPowerupWasTime flag forces 0 after any non-time pickup, so spawns alternate: a time
		// bonus, then a mega kick or ice ball, then a time bonus again.
		int myRand = Random.Range(1,3);
		if(!MultiplayerController.instance.lastPowerupWasTime)
		{
			myRand = 0;
		}
		
		// Setup our random time bonus.
		if(myRand == 0)
		{
			powerupType = PowerupType.TimeBonus;
			MultiplayerController.instance.lastPowerupWasTime = true;
			TimeBonusObject.SetActiveRecursively(true);
		}
		// Setup a megakick powerup.
		if(myRand == 1)
		{
			powerupType = PowerupType.MegaKick;
			MultiplayerController.instance.lastPowerupWasTime = false;
			megaKickObject.SetActiveRecursively(true);
		}
		if(myRand == 2)
		{
			powerupType = PowerupType.IceBall;
			MultiplayerController.instance.lastPowerupWasTime = false;
			iceBallObject.SetActiveRecursively(true);
		}
	}
	
	private void Update()
	{
		gameObject.transform.Rotate(Vector3.up * Time.deltaTime * spinSpeed);
	}
	
	private void OnTriggerEnter(Collider _col)
	{
		if(_col.tag == "Ball")
		{
			// Don't pick up dead balls.
			if(_col.gameObject.GetComponent<MultiplayerBall>().isDead == true)
			{ return; }
		
			// Add to our powerup count.
			if(powerupType == PowerupType.TimeBonus)
			{
				MultiplayerController.instance.AddPowerup("Time");
				PowerupHUDAnimation.instance.TimePowerup();
			}
			if(powerupType == PowerupType.MegaKick)
			{
				MultiplayerController.instance.AddPowerup("Mega");
				PowerupHUDAnimation.instance.FireBallPowerup();
			}
			if(powerupType == PowerupType.IceBall)
			{
				MultiplayerController.instance.AddPowerup("Ice");
				PowerupHUDAnimation.instance.IceBallPowerup();
			}
			// The strike effect's instance is destroyed after two seconds, separately from this
			// pickup, which is destroyed at once.
			Destroy(Instantiate(lightingStrikePrefab, gameObject.transform.position, Quaternion.identity), 2f);
			Destroy(gameObject);
		}
	}
}
