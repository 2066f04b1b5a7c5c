/*
 * A spinning pickup that takes one of three types at random on start and shows the matching
 * visual; when a PlayerTeam1-tagged collider enters, it sends that type's powerup message to every
 * player in InGameState_Script, resets the next powerup timer to 10, plays a strike sound and
 * effect, and destroys itself.
 */
using UnityEngine;

public class Powerup : MonoBehaviour
{
    public enum PowerupType { LightningSpeed, MegaKick, MegaBall };
	public PowerupType powerupType;
	
	public float spinSpeed = 5.0f;
	
	public GameObject lightningSpeedObject, megaKickObject, monsterBallObject;
	public GameObject lightingStrikePrefab;
	public AudioClip lightingStrikeSound;
	
	void Start ()
	{
		transform.parent = MainController.instance.currentGameLevel.transform;
		lightningSpeedObject.SetActiveRecursively(false);
		megaKickObject.SetActiveRecursively(false);
		monsterBallObject.SetActiveRecursively(false);
		
		// The integer Range excludes its upper bound, so randomChance is 0, 1 or 2 with equal
		// odds, each matching one type.
		int randomChance = Random.Range(0, 3);
		if(randomChance == 0)
		{
			powerupType = PowerupType.LightningSpeed;
			lightningSpeedObject.SetActiveRecursively(true);
		}
		if(randomChance == 1)
		{
			powerupType = PowerupType.MegaKick;
			megaKickObject.SetActiveRecursively(true);
		}
		if(randomChance == 2)
		{
			powerupType = PowerupType.MegaBall;
			monsterBallObject.SetActiveRecursively(true);
			
		}	
	}
	
	void Update ()
	{
		// Turns spinSpeed degrees per second about the local up axis.
		gameObject.transform.Rotate(Vector3.up * Time.deltaTime * spinSpeed);
	}
	
	void OnTriggerEnter(Collider _col)
	{
		if(_col.tag == "PlayerTeam1")
		{
			foreach(GameObject _go in InGameState_Script.instance.players)
			{
				if(powerupType == PowerupType.LightningSpeed)
				{
					_go.SendMessage("SetSpeedPowerup");
					// The HUD call sits inside the player loop, so it runs once per listed player.
					PowerupHUDAnimation.instance.LightingSpeedPowerup();
				}
				if(powerupType == PowerupType.MegaKick)
				{
					_go.SendMessage("SetKickPowerup");
					PowerupHUDAnimation.instance.MegaKickPowerup();
				}
				if(powerupType == PowerupType.MegaBall)
				{
					_go.SendMessage("SetBallPowerup");
					_col.gameObject.GetComponent<Player_Script>().MegaBallMe();
					PowerupHUDAnimation.instance.MegaBallPowerup();
				}
			}
			
			InGameState_Script.instance.nextPowerupTimer = 10.0f;
			
			NGUITools.PlaySound(lightingStrikeSound);
			
			Object.Destroy(Object.Instantiate(lightingStrikePrefab, gameObject.transform.position, Quaternion.identity), 2.0f);
			
			Destroy(gameObject);
		}
	}
	
	
}
