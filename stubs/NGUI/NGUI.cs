// Stand-in for NGUI, the UI library: the widgets and the sound helper that the game's scripts call.
// Not NGUI: widgets hold their state, and the host prints the visible ones.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIRoot : MonoBehaviour
{
	public int activeHeight = 640;
}

// A click toggles the box and sends functionName(isChecked) to eventReceiver.
public class UICheckbox : MonoBehaviour
{
	public bool isChecked;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	void OnClick()
	{
		isChecked = !isChecked;
		if (eventReceiver != null) eventReceiver.SendMessage(functionName, isChecked, SendMessageOptions.DontRequireReceiver);
	}
}

public static class NGUITools
{
	static AudioSource source;

	// Plays the clip once on one shared source.
	public static AudioSource PlaySound(AudioClip clip)
	{
		if (source == null) source = new GameObject("NGUITools sound").AddComponent<AudioSource>();
		source.PlayOneShot(clip);
		return source;
	}
}
