// Stand-in for 2D Toolkit's tk2dSpriteAnimator: no art; the last clip played is kept for a reader.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string currentClip;

	public void Play(string clipName)
	{
		currentClip = clipName;
	}
}
