/*
 * Scores a point through SinglePlayer whenever a Ball-tagged object enters.
 */
using UnityEngine;

public class Goal : MonoBehaviour {
	void OnTriggerEnter(Collider _col) {
		if (_col.gameObject.CompareTag("Ball")){
			SinglePlayer.instance.GainPoint();

		}
	}
}
