/*
 * Plays audioClipToPlay through NGUITools whenever enabled, skipping a null clip.
 */
using UnityEngine;

public class PlaySoundOnEnable : MonoBehaviour
{
	public AudioClip audioClipToPlay;
	
	void OnEnable ()
	{
		if(audioClipToPlay != null)
		{
			NGUITools.PlaySound(audioClipToPlay);
		}
	}
}
