// Stand-in for NGUI's UILabel: a text widget; the text is kept, nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}
