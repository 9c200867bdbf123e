// Stand-in for EasyTouch: the swipe-end event; the host raises swipes with RaiseSwipeEnd.
public class EasyTouch
{
	public enum SwipeType { Left, Right }

	public delegate void SwipeEndHandler(Gesture gesture);

	public static event SwipeEndHandler On_SwipeEnd;

	/// <summary>Has no effect: the host says which way each swipe goes.</summary>
	public static void SetSwipeTolerance(float tolerance)
	{
	}

	public static void RaiseSwipeEnd(SwipeType type)
	{
		if (On_SwipeEnd != null)
		{
			On_SwipeEnd(new Gesture { swipe = type });
		}
	}
}
