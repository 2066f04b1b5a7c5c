/*
 * On click, sends messageToSend to messageReciever's object; a missing handler raises no error.
 */
using UnityEngine;

public class SendMessageOnClick : MonoBehaviour
{
	public Transform messageReciever;
	public string messageToSend;
	
	void OnClick ()
	{
		messageReciever.gameObject.SendMessage(messageToSend, SendMessageOptions.DontRequireReceiver);	
	}
}
