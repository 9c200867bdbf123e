// Stand-in for 2D Toolkit's tk2dSprite: no art; the current sprite's id or name is kept for a reader.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public string currentSprite;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public void SetSprite(int spriteId)
	{
		currentSprite = spriteId.ToString();
	}

	public void SetSprite(string name)
	{
		currentSprite = name;
	}
}
