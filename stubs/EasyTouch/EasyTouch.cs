// Stand-in for EasyTouch: the swipe-end event; the host raises swipes with RaiseSwipeEnd.
public class EasyTouch
{
	public enum SwipeType { None, Left, Right, Up, Down, Other }

	public delegate void SwipeEndHandler(Gesture gesture);

	public static event SwipeEndHandler On_SwipeEnd;

	static float swipeTolerance;

	public static void SetSwipeTolerance(float tolerance)
	{
		swipeTolerance = tolerance;
	}

	public static void RaiseSwipeEnd(SwipeType type)
	{
		if (On_SwipeEnd != null)
		{
			On_SwipeEnd(new Gesture { swipe = type });
		}
	}
}
