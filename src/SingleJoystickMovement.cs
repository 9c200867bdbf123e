using UnityEngine;

/// <summary>
/// Moves the player with one stick for both axes, through DualJoystickMovement, at the speed
/// PlayerStats sets there.
/// </summary>
public class SingleJoystickMovement : MonoBehaviour {

	public EasyJoystick joystick;

	DualJoystickMovement movement;

	void Awake ()
	{
		movement = GetComponent<DualJoystickMovement> ();
	}

	void Update ()
	{
		if (LevelManager.instance.gameControll != LevelManager.Controll.singleJoystick)
		{
			return;
		}

		movement.Move (joystick.JoystickValue);
	}

	void OnDisable ()
	{
		AudioManager.instance.playerIsMoving = false;
	}
}
