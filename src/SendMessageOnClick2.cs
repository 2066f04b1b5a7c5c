/*
 * On click, sends message to target's object, without requiring a receiver.
 */
using UnityEngine;

public class SendMessageOnClick2 :  MonoBehaviour
{
	public Transform target;
	public string message;
	
	void OnClick ()
	{
		target.gameObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}
}
