using UnityEngine;

/// <summary>
/// Moves the player with two sticks, the horizontal one's x and the vertical one's y, at the
/// magnitude of playerSpeed and inside the Consts bounds; the player faces the way it moves.
/// </summary>
public class DualJoystickMovement : MonoBehaviour {

	// Negative: PlayerStats makes it faster by growing its magnitude.
	public float playerSpeed;

	public bool left, right, up, down;
	public Vector3 direction;

	public EasyJoystick rightLeftJoystick, upDownJoystick;

	public void Up ()
	{
		transform.eulerAngles = Vector3.zero;
	}

	void Update ()
	{
		// PlayerStats enables this script in either mode; only the dual stick mode reads it.
		if (LevelManager.instance.gameControll != LevelManager.Controll.dualJoystick)
		{
			return;
		}

		Move (new Vector3 (rightLeftJoystick.JoystickValue.x, upDownJoystick.JoystickValue.y, 0));
	}

	/// <summary>
	/// Also moves the player for SingleJoystickMovement, at the speed PlayerStats set here.
	/// </summary>
	public void Move (Vector3 stick)
	{
		direction = stick;
		left = direction.x < 0;
		right = direction.x > 0;
		down = direction.y < 0;
		up = direction.y > 0;
		if (direction.magnitude > 1)
		{
			direction = direction.normalized;
		}

		Vector3 position = transform.position;
		Vector3 target = position + direction * Mathf.Abs (playerSpeed) * Time.deltaTime;
		transform.position = new Vector3 (Mathf.Clamp (target.x, Consts.minX, Consts.maxX), Mathf.Clamp (target.y, Consts.minY, Consts.maxY), position.z);

		AudioManager.instance.playerIsMoving = transform.position != position;
		if (AudioManager.instance.playerIsMoving)
		{
			// Atan2(x, y) measures from the up axis; 360 minus it turns the player's up that way.
			transform.eulerAngles = new Vector3 (0, 0, 360 - Mathf.Atan2 (direction.x, direction.y) * Mathf.Rad2Deg);
		}
	}

	void OnDisable ()
	{
		AudioManager.instance.playerIsMoving = false;
	}
}
