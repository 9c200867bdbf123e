// Stand-in for NGUI's UISlider: a 0..1 slider; only the value is kept.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float value = 1f;
}
