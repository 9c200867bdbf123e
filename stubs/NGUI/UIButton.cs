// Stand-in for NGUI's UIButton: a click (the "OnClick" message) runs the onClick delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (enabled)
		{
			EventDelegate.Execute(onClick);
		}
	}
}
