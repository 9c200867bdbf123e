// Stand-in for EasyTouch's EasyJoystick: the host sets the stick's axis; the value is axis times speed.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
	public Vector2 speed = Vector2.one;

	/// <summary>
	/// The stick's position, -1 to 1 on each axis, set by the host's input.
	/// </summary>
	public Vector2 JoystickAxis;

	public Vector2 JoystickValue
	{
		get { return new Vector2(JoystickAxis.x * speed.x, JoystickAxis.y * speed.y); }
	}
}
