/*
 * Mirrors this object horizontally each frame so the sign of its x scale follows the player's
 * side: negative when left of the player, positive when right, unchanged when level with it.
 */
using UnityEngine;
public class SpriteFollow : MonoBehaviour {
	GameObject player;
	
	void Start () {
		player = PlayerStats.instance.gameObject;
	}
	

	void Update () {
		Vector3 _scale = transform.localScale;
		if(transform.position.x - player.transform.position.x < 0){
			if(transform.localScale.x > 0){
				_scale.x *= -1;
			}
		}
		if(transform.position.x - player.transform.position.x > 0){
			if(transform.localScale.x < 0){
				_scale.x *= -1;
			}
		}
		transform.localScale = _scale;
	}
}
