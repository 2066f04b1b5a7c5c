/*
 * Every frame, including in the editor, keeps this object's local position at a fraction of the
 * screen size plus an offset, in UI root units.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PositionByScreen : MonoBehaviour
{
	private UIRoot uiRoot;
	private float scaleFactor;
	
	//ScreenWidth * positionByX + offsetX
	public bool setX;
	public float positionByX;
	public int offsetX;
	
	//ScreenHeight * positionByY + offsetY
	public bool setY;
	public float positionByY;
	public int offsetY;
	
	void Start ()
	{
	}

	void Update ()
	{
		CheckPosition();
	}
	
	
	//to make sure resolution hasn't changed
	private void CheckPosition ()
	{
		if(uiRoot == null)
		{
			uiRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
		}
		// Converts screen pixels to UI root units; for example, activeHeight 720 on a
		// 1440-pixel-high screen gives 0.5, so positionByX 0.5 on a 2560-wide screen with offsetX
		// 10 gives x = 650.
		scaleFactor = (float)uiRoot.activeHeight / Screen.height;
		if((transform.localPosition.x != Screen.width * positionByX * scaleFactor + offsetX))
		{
			RePosition();
			return;
		}
		if((transform.localPosition.y != Screen.height * positionByY * scaleFactor + offsetY))
		{
			RePosition();
			return;
		}
	}
	private void RePosition ()
	{
		Vector3 position = transform.localPosition;
		if(setX)
		{
			position.x = Screen.width * positionByX * scaleFactor + offsetX;
		}
		if(setY)
		{
			position.y = Screen.height * positionByY * scaleFactor + offsetY;
		}		
		transform.localPosition = position;
	}
}
