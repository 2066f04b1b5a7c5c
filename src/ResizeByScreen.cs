using System.Collections;
using UnityEngine;

[ExecuteInEditMode]
public class ResizeByScreen : MonoBehaviour
{
	private float scaleFactor;
	
	//this script is stupid, I'm sorry! damn old scripts
	//meant to make horizontal scaling faster for the fact a tilesprite is always square.
	//or if should scale horizontal too
	public bool scaleHeightByWidth;
	
	public bool scaleWidth;
	public int widthPadding;
	
	public bool scaleHeight;
	public int heightPadding;
	
	public bool yIsZ;
	
	
	public float percentWidth = 1.0f;
	public float percentHeight = 1.0f;
	
	private bool checkingSize;
	
	private UIRoot uiRoot;
	void OnEnable () //I don't think update is being used in editor, unity bugged
	{
		// Size is only checked for 3 seconds after each enable. A resolution change later on is
		// not picked up.
		StartCoroutine("CheckSizeForSeconds");
	}
	
	void Update () //I don't think update is being used in editor, unity bugged
	{
		if(checkingSize)
			CheckSize();
	}
	
	void OnDisable ()
	{
		StopAllCoroutines();
		// StopAllCoroutines ends the wait before it clears the flag, so the flag is cleared here.
		checkingSize = false;
	}
	
	IEnumerator CheckSizeForSeconds ()
	{
		checkingSize = true;
		
		yield return new WaitForSeconds(3.0f);
		checkingSize = false;
		
		StopCoroutine("CheckSizeForSeconds");
	}
	
	//to make sure resolution hasn't changed
	private void CheckSize ()
	{
		if(uiRoot == null)
		{
			uiRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
		}
		// E.g. activeHeight 640 on a 1280x960 screen gives about 0.667. With percentWidth 1 and
		// widthPadding 20, scale.x becomes about 833.3.
		scaleFactor = (float)uiRoot.activeHeight / Screen.height;
		
		if(scaleWidth)
		{
			if((transform.localScale.x  != (Screen.width * scaleFactor * percentWidth) - widthPadding))
			{
				ResizeMe();
				return;
			}
		}
		if(scaleHeight)
		{
			// Height is stored in localScale.z, not y.
			if((transform.localScale.z != (Screen.height * scaleFactor * percentHeight) - heightPadding))
			{
				ResizeMe();
				return;
			}
		}
	}
	
	private void ResizeMe ()
	{
		Vector3 scale = transform.localScale;
		if(scaleWidth)
		{
			scale.x = (Screen.width * scaleFactor * percentWidth) - widthPadding;
		}
		if(scaleHeight)
		{
			scale.z = (Screen.height * scaleFactor * percentHeight) - heightPadding;
			// yIsZ copies the height into y as well, for sprites scaled on that axis.
			if(yIsZ)
			{
				scale.y = scale.z;
			}
		}
		else if(scaleHeightByWidth)
		{
			scale.z = (Screen.width * scaleFactor * percentWidth) - widthPadding;
			if(yIsZ)
			{
				scale.y = scale.z;
			}
		}
		
		transform.localScale = scale;
	}
}
