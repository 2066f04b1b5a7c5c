/*
 * Turns this object every frame to face the main camera found at start.
 */
using UnityEngine;

public class FaceCamera : MonoBehaviour 
{
	private Transform sceneCamera;

	void Start () 
	{
		sceneCamera = Camera.main.gameObject.transform;
	}
	
	void Update () 
	{
		gameObject.transform.LookAt(sceneCamera);
	}
}
