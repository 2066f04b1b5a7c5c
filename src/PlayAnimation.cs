/*
 * Plays the clip named animationToPlay as this object's default animation clip.
 */
using UnityEngine;

public class PlayAnimation : MonoBehaviour
{
	public string animationToPlay = string.Empty;

	void HelperPlayAnimation ()
	{
		animation.clip = animation[animationToPlay].clip;
		animation.Play();
	}
}
