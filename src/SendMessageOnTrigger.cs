/*
 * When a collider enters this trigger, sends messageToSend to that collider's object rather than
 * this one, without requiring a receiver.
 */
using UnityEngine;

public class SendMessageOnTrigger : MonoBehaviour
{
	public string compareTagToTrigger = string.Empty;
	public string messageToSend = string.Empty;
	
	void OnTriggerEnter (Collider _col)
	{
		// An empty tag matches every collider.
		if(compareTagToTrigger == string.Empty)
		{
			_col.gameObject.SendMessage(messageToSend, SendMessageOptions.DontRequireReceiver);	
		}
		else
		{
			if(_col.gameObject.CompareTag(compareTagToTrigger))
			{
				_col.gameObject.SendMessage(messageToSend, SendMessageOptions.DontRequireReceiver);
			}
		}
		
	}
}
