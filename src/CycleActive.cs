/*
 * Shows one object of cycleObjects at a time, moving to the next every timeBetweenSwitch seconds
 * and wrapping back to the first after the last.
 */
using UnityEngine;

public class CycleActive : MonoBehaviour 
{
	public bool resetCycleOnDisable;
	
	public float timeBetweenSwitch = 1.5f;
	
	public GameObject[] cycleObjects;
	private GameObject lastActiveObject;
	
	private float switchTimer;
	private int activeIndex;
	
	void OnEnable ()
	{
		// Unless resetCycleOnDisable is set, activeIndex keeps its old value, so re-enabling
		// resumes the cycle where it stopped.
		switchTimer = timeBetweenSwitch;
		
		if(resetCycleOnDisable)
		{
			activeIndex = 0;
		}
		
		for(int i = 0; i < cycleObjects.Length; i++)
		{
			cycleObjects[i].SetActiveRecursively(false);
		}
		
		cycleObjects[activeIndex].SetActiveRecursively(true);
		lastActiveObject = cycleObjects[activeIndex];
	}
	
	void Update() 
	{
		switchTimer -= Time.deltaTime;
		if(switchTimer <= 0)
		{
			switchTimer = timeBetweenSwitch;
			
			activeIndex++;
			if(activeIndex >= cycleObjects.Length)
			{
				activeIndex = 0;
			}
			
			lastActiveObject.SetActiveRecursively(false);
			cycleObjects[activeIndex].SetActiveRecursively(true);
			lastActiveObject = cycleObjects[activeIndex];
		}
	}
}
