/*
 * Awards one point when a live ball enters a Goal-type zone, then marks that ball dead.
 */
using UnityEngine;

public class GoalOrMiss : MonoBehaviour {

	public enum TriggerType{Goal,Miss}
	
	public TriggerType triggerType = TriggerType.Miss;

	void OnTriggerEnter(Collider _col)
	{
		if(_col.gameObject.tag != "Ball")
		{
			return;
		}
		// A dead ball is ignored, so each ball can score at most once.
		if(_col.gameObject.GetComponent<MultiplayerBall>().isDead)
        {
            return;
        }
		if(triggerType == TriggerType.Goal)
		{
			MultiplayerController.instance.AddPoint();
			_col.gameObject.GetComponent<MultiplayerBall>().isDead = true;
		}
	}
}
