using UnityEngine;

public enum SwipeDirection
{
	Left,
	Right,
	Up,
	Down
}

/// <summary>
/// Turns the first touch into a swipe: from Began to Ended a move of at least minSwipeDistance pixels
/// sets wasASwipe and the direction of the larger axis. The reader clears wasASwipe.
/// </summary>
public class SwipeControl : MonoBehaviour {
	public bool wasASwipe;
	public SwipeDirection swipeDirection;
	public float minSwipeDistance = 50f;
	private Vector2 startPosition;

	void Update()
	{
		if (Input.touchCount == 0)
			return;
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began)
		{
			startPosition = touch.position;
		}
		else if (touch.phase == TouchPhase.Ended)
		{
			Vector2 move = touch.position - startPosition;
			if (move.magnitude < minSwipeDistance)
				return;
			wasASwipe = true;
			if (Mathf.Abs(move.x) > Mathf.Abs(move.y))
				swipeDirection = move.x > 0 ? SwipeDirection.Right : SwipeDirection.Left;
			else
				swipeDirection = move.y > 0 ? SwipeDirection.Up : SwipeDirection.Down;
		}
	}
}
