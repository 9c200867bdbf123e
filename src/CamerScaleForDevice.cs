/*
 * Forces the main camera's aspect to 1.6 at startup, whatever the screen size.
 */
using UnityEngine;
public class CamerScaleForDevice : MonoBehaviour {
	void Start () {
		Camera.main.aspect = 1.6f;
	}

}
