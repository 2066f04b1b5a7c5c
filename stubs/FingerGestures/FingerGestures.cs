// Stand-in for the FingerGestures touch library: the static gesture events that the game's scripts
// subscribe to, and for the host a tap and a drag at screen points, as a finger on the phone makes them.
using System;
using UnityEngine;

public class FingerGestures
{
	public static event Action<Vector2> OnTap;
	public static event Action<Vector2, Vector2> OnDragBegin;
	public static event Action<Vector2, Vector2> OnDragMove;
	public static event Action<Vector2> OnDragEnd;
	public static event Action<int, Vector2, Vector2> OnFingerDragMove;
	public static event Action<int, Vector2> OnFingerDragEnd;

	// A touch at the point: it is the mouse position and a button press for the next frame, which runs.
	public static void Tap(Vector2 point)
	{
		Input.mousePosition = point;
		Input.buttonDown = true;
		if (OnTap != null) OnTap(point);
		Engine.Step();
	}

	// A drag from the point by the distance, in steps of one frame each.
	public static void Drag(Vector2 start, Vector2 distance, int steps)
	{
		Vector2 point = start, step = distance * (1f / steps);
		Input.mousePosition = point;
		if (OnDragBegin != null) OnDragBegin(point, start);
		for (int i = 0; i < steps; i++)
		{
			Engine.Step();
			point += step;
			Input.mousePosition = point;
			if (OnDragMove != null) OnDragMove(point, step);
			if (OnFingerDragMove != null) OnFingerDragMove(0, point, step);
		}
		if (OnDragEnd != null) OnDragEnd(point);
		if (OnFingerDragEnd != null) OnFingerDragEnd(0, point);
	}
}
