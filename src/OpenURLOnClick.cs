/*
 * On click, opens pathToOpen in an EtceteraAndroid web view.
 */
using UnityEngine;

public class OpenURLOnClick : MonoBehaviour
{
	public string pathToOpen;
	
	void OnClick ()
	{
		EtceteraAndroid.showWebView(pathToOpen);
		
	}
}
