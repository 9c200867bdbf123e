// Stand-in for NGUI's NGUITools: the few helpers the scripts call.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// A random int from min to max, both included.
	/// </summary>
	public static int RandomRange(int min, int max)
	{
		return Random.Range(min, max + 1);
	}

	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}

	/// <summary>
	/// The world corners of an orthographic camera's view at the camera's position:
	/// bottom-left, top-left, top-right, bottom-right.
	/// </summary>
	public static Vector3[] GetWorldCorners(Camera cam)
	{
		Vector3 center = cam.transform.position;
		float halfHeight = cam.orthographicSize;
		float halfWidth = cam.orthographicSize * cam.aspect;
		return new Vector3[]
		{
			new Vector3(center.x - halfWidth, center.y - halfHeight, center.z),
			new Vector3(center.x - halfWidth, center.y + halfHeight, center.z),
			new Vector3(center.x + halfWidth, center.y + halfHeight, center.z),
			new Vector3(center.x + halfWidth, center.y - halfHeight, center.z)
		};
	}
}
