// Stand-in for NGUI's UISprite: an atlas sprite widget, shown or hidden through enabled; nothing is drawn.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
}
