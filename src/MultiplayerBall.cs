/*
 * Flags a ball as scored, fire or ice. The ball destroys itself after 15 seconds, starts with both
 * trails hidden, and an ice ball slows any goalkeeper it hits.
 */
using UnityEngine;

public class MultiplayerBall : MonoBehaviour {

	public bool isDead = false;

	public bool isFireBall = false;
	public GameObject myFireTrail;
	public bool isIceBall = false;
	public GameObject myIceTrail;

	// Use this for initialization
	void Start () {
		Destroy(gameObject,15.0f);
		myFireTrail.SetActiveRecursively(false);
		myIceTrail.SetActiveRecursively(false);
	}


	public void MakeFireball()
	{
		myFireTrail.SetActiveRecursively(true);
		isFireBall = true;
	}
	
	public void MakeIceball()
	{
		myIceTrail.SetActiveRecursively(true);
		isIceBall = true;
	}

	void OnCollisionEnter(Collision _col)
	{
		// isDead is set when the ball scores, so a scored ball no longer slows the keeper.
		if( _col.collider.gameObject.tag == "GoalKeeper" && isIceBall && !isDead)
		{
			_col.collider.gameObject.SendMessage("SlowDown");
		}
	}
}
