// Stand-in for EasyTouch's Gesture: only the swipe direction.
public class Gesture
{
	public EasyTouch.SwipeType swipe;
}
